using DG.Tweening;
using UnityEngine;

/// <summary>
/// Drives the crane each physics step from three state fields: 1 moves one way, -1 the other, and
/// any other value holds still.
/// </summary>
public class MobileTowerCrane1 : MonoBehaviour
{
    [Header("Basic Mobile Tower Crane Controlls")]

    public Transform body;		//	body rotation class variable
    public Transform lBow;		//	lbow rotation class variable

    public float minBody;		//	body rotation minimum min limit
    public float maxBody;		//	body rotation minimum max limit

    public float minLBow;		//	lbow rotation minimum min limit
    public float maxLBow;		//	lbow rotation minimum max limit

    public int StateBody;	//	state of body rotation types.
    public int StateLBow;	//	state of lbow rotation types.
    public int StateExtexShrink; //	state of boom extend types.

    public GameObject extendPart1;	//	boom part object (hierachical object of cylinder)
    public GameObject extendPart2;  //	boom part object (hierachical object of cylinder)
    public GameObject rope;			//	rope object

    [Header("Basic Mobile Tower Crane Controlls")]
    float angle;                    //	rotation angle value (trig calculations)
    public GameObject rainParitcles;
    int randomNumber;
    float yAxis = 0.3210275f;
    void Start()
    {
        randomNumber = UnityEngine.Random.Range(0, 3);
        if(randomNumber == 2)
        {
            rainParitcles.SetActive(true);
        }
        if(Preferences.Instance.Level == 6)
        {
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
        }
    }
    /// <summary>
    /// Matches on the object's exact name, not its tag.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "Destroyer")
        {
            FindObjectOfType<GameManager>().GameOver();
        }
    }
    


    void FixedUpdate()
    {
        switch (StateBody)
        {
            case 1:
                angle = body.transform.localEulerAngles.y;							//	get euler angle calculation
                // localEulerAngles reads 0..360, so this folds 350 to -10 and lets the limits be
                // negative.
                angle = angle > 180 ? angle - 360 : angle;							//	tri ternary equation

                // The limit is checked before stepping, so the angle can pass maxBody by up to one
                // 0.4 degree step.
                if (angle < maxBody)												//	maximum min - max limit condition check
                {
                    // This is a fixed step per physics tick with no deltaTime, so turn speed
                    // follows the fixed timestep.
                    body.localEulerAngles += new Vector3(0, 0.4f, 0);				//	constant (positive) angle values for rotation
                }
                break;
            case -1:
                angle = body.transform.localEulerAngles.y;							//	get euler angle calculation
                angle = angle > 180 ? angle - 360 : angle;							//	tri ternary equation

                if (angle > minBody)												//	minimum min - max limit condition check
                {
                    body.localEulerAngles -= new Vector3(0, 0.4f, 0);				//	constant (negative) angle values for rotation
                }
                break;
        }

        switch (StateLBow)
        {
            case 1:
                angle = lBow.transform.localEulerAngles.x;							//	get euler angle calculation
                angle = angle > 180 ? angle - 360 : angle;							//	tri ternary equation

                // The same check-then-step rule applies here, so the boom can pass maxLBow by up
                // to 0.3 degrees.
                if (angle < maxLBow)												//	maximum min - max limit condition check
                {
                    lBow.localEulerAngles += new Vector3(0.3f, 0, 0);				//	constant (positive) angle values for rotation
                }
                break;
            case -1:
                angle = lBow.transform.localEulerAngles.x;							//	get euler angle calculation
                angle = angle > 180 ? angle - 360 : angle;							//	tri ternary equation

                if (angle > minLBow)												//	minimum min - max limit condition check
                {
                    lBow.localEulerAngles -= new Vector3(0.3f, 0, 0);				//	constant (negative) angle values for rotation
                }
                break;
        }

        switch (StateExtexShrink)
        {
            case 1:		//	positive
                // Both parts move together at one unit per second along their own z, but only
                // extendPart1 is tested, within -0.9..0.1.
                if (extendPart1.transform.localPosition.z <= 0.1f)
                    if (extendPart1.transform.localPosition.z >= -0.9f)
                    {
                        extendPart1.transform.Translate(Vector3.back * Time.deltaTime);
                        extendPart2.transform.Translate(Vector3.back * Time.deltaTime);
                    }


                break;
            case -1:	//	negative
                // Retracting tests extendPart2 instead, within -1..0.
                if (extendPart2.transform.localPosition.z <= 0f)
                    if (extendPart2.transform.localPosition.z >= -1f)
                    {
                        extendPart2.transform.Translate(Vector3.forward * Time.deltaTime);
                        extendPart1.transform.Translate(Vector3.forward * Time.deltaTime);
                    }

                break;
        }
    }
}
