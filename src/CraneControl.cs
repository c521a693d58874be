/*
 * Drives a crane from two ControlFreak2 axes each physics step: CraneTurn spins rotatPart about
 * its local Y axis by 0.8 degrees per step with no limit, and ScrollPivot extends or retracts a
 * three-stage boom. The big stage is tweened with DOTween toward its limit first, then the medium
 * stage and finally the small stage are translated once the stage before has reached its own
 * limit. Public button handlers record a rope direction in DownUpStat.
 */
using System.Collections; 
using System.Collections.Generic; 
using DG.Tweening; 
using UnityEngine; 
using UnityEngine.SceneManagement; 
using UnityEngine.UI; 


public class CraneControl : MonoBehaviour
{

    #region Variables

    [Header("Basic Excvator Controlls")]
    public Transform rotatPart;
    public Transform bigScrollPart;
    public Transform medScrollPart;
    public Transform smallScrollPart;

    public float minRotatePart;
    public float maxRotatePart;
    public float bigMinScroll;
    public float medMinScroll;
    public float smallMinScroll;

    public float bigMaxScroll;
    public float medMaxScroll;
    public float smallMaxScroll;

    public int StateRotatPart;
    public int StateScroll;
    public bool stopMove;


    private float angle;

    private int craneRotate;
    private int scrollPivot;

    public int DownUpStat;
    private float yAxis = 0.1f;
    private bool moveDown;

    private bool moveUp;

    #endregion

    #region Methods

    private void RotateCraneBase(int craneRotation)
    {
        switch (craneRotation)
        {
            case 1:
                rotatPart.localEulerAngles += new Vector3(0f , 0.8f , 0);
                break;

            case -1:
                rotatPart.localEulerAngles -= new Vector3(0f , 0.8f , 0);
                break;

        }
    }

    /// <summary>
    /// Extending and retracting mirror each other: a stage moves only once every stage before it is
    /// at its limit, so the small stage waits for both the big and the medium stage.
    /// </summary>
    private void Scrolling(int scroll)
    {
        switch (scroll)
        {
            case 1:

                // While the big stage is more than one unit short of bigMaxScroll, each step
                // starts a fresh one-second tween toward it; within that last unit no new tween
                // starts.
                if (bigScrollPart.transform.localPosition.x + 1 < bigMaxScroll)
                {
                    bigScrollPart.transform.DOLocalMoveX(bigMaxScroll , 1f , false);
                }
                    
                if (bigScrollPart.transform.localPosition.x >= bigMaxScroll)
                {
                    if (medScrollPart.transform.localPosition.z < medMaxScroll)
                    {
                        // Translate works in local space at 15 units per second; with a 0.02
                        // second fixed step that is 0.3 units per call, and the limit is checked
                        // before moving, so the stage can pass medMaxScroll by up to one step.
                        medScrollPart.transform.Translate(-Vector3.forward * Time.deltaTime * 15);
                    }
                }

                if (bigScrollPart.transform.localPosition.x >= bigMaxScroll)
                {
                    if (medScrollPart.transform.localPosition.z >= medMaxScroll)
                    {
                        if (smallScrollPart.transform.localPosition.z < smallMaxScroll)
                        {
                            smallScrollPart.transform.Translate(-Vector3.forward * Time.deltaTime * 15);
                        }
                    }
                }

                break;

            case -1:

                if (bigScrollPart.transform.localPosition.x-1  > bigMinScroll)
                {
                    bigScrollPart.transform.DOLocalMoveX(bigMinScroll , 1f , false);

                }
                if (bigScrollPart.transform.localPosition.x <= bigMinScroll)
                {
                    if (medScrollPart.transform.localPosition.z > medMinScroll)
                    {
                        medScrollPart.transform.Translate(Vector3.forward * Time.deltaTime * 15);
                    }
                }

                if (bigScrollPart.transform.localPosition.x <= bigMinScroll)
                {
                    if (medScrollPart.transform.localPosition.z <= medMinScroll)
                    {
                        if (smallScrollPart.transform.localPosition.z > smallMinScroll )
                        {
                            smallScrollPart.transform.Translate(Vector3.forward * Time.deltaTime * 15);
                        }
                    }
                }

                break;

        }
    }

    void FixedUpdate()
    {



        // The cast truncates toward zero, so only a full deflection acts: 0.9 becomes 0 while -1
        // stays -1.
        craneRotate = (int) ControlFreak2.CF2Input.GetAxis("CraneTurn");
        scrollPivot = (int) ControlFreak2.CF2Input.GetAxis("ScrollPivot");


        print("Crane Rotation Value " + craneRotate);
        print("Scroller Value " + scrollPivot);

        RotateCraneBase(craneRotate);
        Scrolling(scrollPivot);




    }

    #endregion

    /// <summary>
    /// When run as a coroutine, clears stopMove two seconds later.
    /// </summary>
    IEnumerator WaitToTrue()
    {
        yield return new WaitForSeconds(2);
        stopMove = false;
    }




    public void PointerUp()
    {

        DownUpStat = 0;
    }

    public void RopeChhoti()
    {
        DownUpStat = 1;
    }

    public void RopeBarri()
    {
        DownUpStat = -1;
    }
}
