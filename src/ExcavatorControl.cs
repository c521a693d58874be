/*
 * Rotates four excavator joints on every physics step from ControlFreak2 input axes. Each joint
 * follows one pattern: read its local Euler angle on one axis, map it into -180..180, and step it
 * in the pressed direction only while it is still inside its min/max limit. body turns about y,
 * and lBow, arm and hand turn about z. The first three step 0.3 degrees per call and hand steps 1
 * degree.
 */
using System.Collections;
using System.Collections.Generic;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;

public class ExcavatorControl : MonoBehaviour
{
    [Header("Basic Excvator Controlls")] public Transform body, lBow, arm, hand;
    /// <summary>
    /// Limits are degrees in the same -180..180 range as the wrapped angle they are compared
    /// against, so a min of -20 allows 20 degrees below zero.
    /// </summary>
    public float minBody, maxBody;
    public float minLBow, maxLBow;
    public float minArm, maxArm;
    public float minHand, maxHand;


    private int StateBody, StateLBow, StateArm, StateHand;
    private float angle;

    IEnumerator EnableCollider()
    {
        yield return new WaitForSeconds(5);
        hand.GetComponent<BoxCollider>().enabled = true;
    }


    void FixedUpdate()
    {
        // The cast truncates toward zero, so only a full deflection of 1 or -1 selects a case; a
        // partial value such as 0.7 becomes 0 and leaves the joint still.
        StateBody = (int) CF2Input.GetAxis("ExcvatorBody");
        StateLBow = (int) CF2Input.GetAxis("ExcvatorArm");
        StateArm = (int) CF2Input.GetAxis("ExcvatorForeArm");
        StateHand = (int) CF2Input.GetAxis("ExcvatorHand");
        switch (StateBody)
        {
            case 1:
                angle = body.transform.localEulerAngles.y;
                // Unity reports angles as 0..360, so 350 becomes -10 here, which lets negative
                // limits work.
                angle = angle > 180 ? angle - 360 : angle;
                // The limit is checked before the step, so the joint can end up one step past it:
                // with max 30, an angle of 29.9 goes to 30.2 and then stops.
                if (angle < maxBody)
                {
                    body.localEulerAngles += new Vector3(0f, 0.3f, 0f);
                }

                break;
            case -1:
                angle = body.transform.localEulerAngles.y;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle > minBody)
                {
                    body.localEulerAngles -= new Vector3(0f, 0.3f, 0f);
                }

                break;
        }

        switch (StateLBow)
        {
            case 1:
                angle = lBow.transform.localEulerAngles.z;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle < maxLBow)
                {
                    lBow.localEulerAngles += new Vector3(0, 0, 0.3f);
                }

                break;
            case -1:
                angle = lBow.transform.localEulerAngles.z;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle > minLBow)
                {
                    lBow.localEulerAngles -= new Vector3(0, 0, 0.3f);
                }

                break;
        }

        switch (StateArm)
        {
            case 1:
                angle = arm.transform.localEulerAngles.z;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle < maxArm)
                {
                    arm.localEulerAngles += new Vector3(0f, 0f, 0.3f);
                }

                break;
            case -1:
                angle = arm.transform.localEulerAngles.z;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle > minArm)
                {
                    arm.localEulerAngles -= new Vector3(0f, 0f, 0.3f);
                }

                break;
        }


        switch (StateHand)
        {
            case 1:
                angle = hand.transform.localEulerAngles.z;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle < maxHand)
                {
                    hand.localEulerAngles += new Vector3(0f, 0f, 1);
                }

                break;
            case -1:
                angle = hand.transform.localEulerAngles.z;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle > minHand)
                {
                    hand.localEulerAngles -= new Vector3(0f, 0f, 1);
                }

                break;
        }
    }
}
