/*
 * Drives a crane from ControlFreak2 input on each physics step. The CraneTurn axis turns the base
 * within the rotation limits and ScrollPivot slides the trolley within the scroll limits. Keys 9
 * and 0 lengthen and shorten the rope, and the hook is pinned to hookPosition.
 */
using UnityEngine;
using ControlFreak2;
using UnityEngine.UI;
using System.Collections;
public class CranController : MonoBehaviour
{

    [Header("Basic Excvator Controlls")]
    public Transform rotatPart;                     // Rotating thing that help it to rotate it self left right            
    public Transform scrollPart;                    // Part that help it to move forward and backwards   //Slide
    public float minRotatePart;                     // Min rotation angle of the part
    public float maxRotatePart;                     // Max rotation angle of the part
    public float minScroll;                         // Min Scroll Limit of the excavator 
    public float maxScroll;                         // Max Scroll Limit of the excavator 
    public int StateRotatPart;                      // State of the rotation , Positive & Negative
    public int StateScroll;                         // State of the scroll , Positive & Negative
    public GameObject rope;
    public GameObject hook;
    public Transform position;
    public Transform hookPosition;
    public bool stopMove;
    float angle;
    private int craneRotate;                        // State of the rotation , Positive & Negative
    private int scrollPivot;                        // State of the scroll , Positive & Negative
    public int DownUpStat;
    private bool moveDown, moveUp;
    float yAxis = 0.1f;

    void RotateCraneBase(int craneRotation)
    {
        switch (craneRotation)
        {
            case 1:
                angle = rotatPart.transform.localEulerAngles.y;
                // localEulerAngles.y runs from 0 to 360, so values above 180 are made negative to
                // allow signed limits; for example, 350 becomes -10.
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle < maxRotatePart)
                {
                    // The limit is checked before each 0.8-degree step, so the angle can overshoot
                    // maxRotatePart by up to 0.8 degrees.
                    rotatPart.localEulerAngles += new Vector3(0, 0.8f, 0);
                }
                break;
            case -1:
                angle = rotatPart.transform.localEulerAngles.y;
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle > minRotatePart)
                {
                    rotatPart.localEulerAngles -= new Vector3(0, 0.8f, 0);
                }
                break;
        }
    }


    void Scrolling(int scroll)
    {
        switch (scroll)
        {
            case 1:
                // The limit is read from local x, but Translate moves along the trolley's own
                // right axis at 5 units per second, scaled by the fixed step.
                if (scrollPart.transform.localPosition.x >= maxScroll)
                    return;                                                                         //SLIDING
                scrollPart.transform.Translate(Vector3.right * Time.deltaTime * 5);
                break;
            case -1:
                if (scrollPart.transform.localPosition.x <= minScroll)
                    return;
                scrollPart.transform.Translate(-Vector3.right * Time.deltaTime * 5);
                break;
        }
    }

    void RopeControl()
    {
        if (CF2Input.GetKey(KeyCode.Alpha0))
        {
            // yAxis mirrors the rope's Y scale, which is kept between about 0.1 and 2.6 and
            // changes by 0.01 per step. If both keys are held, both branches run.
            if (yAxis <= 0.1f)
            {
                return;
            }
            yAxis -= 0.01f;
            rope.transform.localScale = new Vector3(rope.transform.localScale.x, Mathf.Abs(yAxis), rope.transform.localScale.z);
        }
        if (CF2Input.GetKey(KeyCode.Alpha9))
        {
            if (yAxis >= 2.6f)
            {
                return;
            }
            yAxis += 0.01f;
            rope.transform.localScale = new Vector3(rope.transform.localScale.x, Mathf.Abs(yAxis), rope.transform.localScale.z);
        }
    }

    void FixedUpdate()
    {
        // The hook is placed before this step's movement, so it follows the previous step's
        // position.
        hook.transform.position = hookPosition.transform.position;

        // The cast truncates toward zero, so a partial deflection such as 0.7 becomes 0; only a
        // full axis value turns the base or slides the trolley.
        craneRotate = (int)CF2Input.GetAxis("CraneTurn");
        scrollPivot = (int)CF2Input.GetAxis("ScrollPivot");

        RotateCraneBase(craneRotate);
        Scrolling(scrollPivot);
        RopeControl();
    }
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
