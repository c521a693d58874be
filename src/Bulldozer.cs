using DG.Tweening; 
using UnityEngine; 
using UnityEngine.SceneManagement; 
using UnityEngine.UI; 

public class Bulldozer : MonoBehaviour
{
    [Header("            Bulldozer Controls")]
    public float maxRotate;
    public float minRotate;
    public float rotateRate;

    private float angle;

    /// <summary>
    /// The bound is checked before stepping, so angle 29 with maxRotate 30 and rotateRate 5 still
    /// moves to 34; values other than 1 or -1 do nothing.
    /// </summary>
    private void RotateHandBulldozer(int handRotation)
    {
        switch (handRotation)
        {
            case 1:
                angle = transform.localEulerAngles.x;
                if (angle < maxRotate)
                {
                    transform.localEulerAngles += new Vector3(rotateRate , 0, 0);
                }
                break;

            case -1:
                angle = transform.localEulerAngles.x;
                if (angle > minRotate)
                {
                    transform.localEulerAngles -= new Vector3(rotateRate , 0, 0);
                }
                break;

        }
    }


    void FixedUpdate()
    {

        if (ControlFreak2.CF2Input.GetKey(KeyCode.U))
        {
            RotateHandBulldozer(1);
        }

        if (ControlFreak2.CF2Input.GetKey(KeyCode.I))
        {
            RotateHandBulldozer(-1);
        }

    }
}
