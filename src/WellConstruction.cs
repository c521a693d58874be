/*
 * When a collider tagged "Magic" enters this trigger, its mesh is hidden and its children are
 * rebuilt one at a time. Each step spawns a copy of placingPrefab at this object's position, gives
 * it one child's material, rotation and scale, and tweens it to that child's position while this
 * object shrinks. The tween's completion callback advances the shared counter current and starts
 * the next step, so the steps run strictly in sequence. After the last child, this object is
 * hidden and MissionAI is told the mission is done three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.AI;
using UnityStandardAssets.Cameras;

public class WellConstruction : MonoBehaviour
{
    public GameObject placingPrefab;

    int total;
    int current;

    GameObject magicObject;

    Vector3 currentPos;
    Vector3 currentScale;
    Vector3 orgScale;
    Vector3 previousPos;

    Quaternion currentRot;

    [Range(0.1f, 3f)]
    public float timeSpeed = 0.5f;

    public bool AnimationFromStart;

    GameObject piece;



    private void OnTriggerEnter(Collider other)
    {
        // Retagging the collider stops it from matching again, so a second contact cannot restart
        // the build. The value of total is fixed here, and the pieces parented later do not change
        // it.
        if(other.tag == "Magic")
        {
            other.tag = "Untagged";
            magicObject = other.gameObject;
          

            magicObject.GetComponent<MeshRenderer>().enabled = false;

            total = magicObject.transform.childCount;
            current = 0;
            orgScale = transform.localScale;

            FindObjectOfType<MissionAI>().SwitchToFreeLookCam(GameObject.FindGameObjectWithTag("CamTarget").transform, 0, 0);

            FindObjectOfType<FreeLookCam>().transform.position = GameObject.FindGameObjectWithTag("CamTarget").transform.position;
            FindObjectOfType<FreeLookCam>().transform.DOMove(GameObject.FindGameObjectWithTag("CamTarget").transform.position, 0.1f);
            FindObjectOfType<FreeLookCam>().enabled = false;
            if (AnimationFromStart) ConstructionMagicFromStart(current);
            else ConstructionMagic(current);
        }
    }


    void ConstructionMagic(int n)
    {
        if(n >= total)
        {
            transform.GetComponent<MeshRenderer>().enabled = false;
       

            transform.localScale = Vector3.zero;
            FindObjectOfType<FreeLookCam>().enabled = true;
            StartCoroutine(WaitForComplete());
        }
        else
        {
            // Each step removes 1/total of the current scale, so the shrink is geometric and never
            // reaches zero. With total 4 and a scale of 1, the scale goes to 0.75, then 0.5625,
            // and so on, which is why the finish step sets it to zero.
            orgScale -= new Vector3(orgScale.x / total, orgScale.y / total, orgScale.z / total);
            transform.DOScale(orgScale, timeSpeed);



            // The field current is read rather than n, and the two match because every call passes
            // current.
            currentPos = magicObject.transform.GetChild(current).transform.position;
            currentRot = magicObject.transform.GetChild(current).transform.rotation;
            currentScale = magicObject.transform.GetChild(current).transform.localScale;

            piece = Instantiate(placingPrefab, transform.position, currentRot);

            // The first piece skips the camera turn.
            if (current != 0) FindObjectOfType<FreeLookCam>().transform.DOLookAt(magicObject.transform.GetChild(current).transform.position, 1).SetEase(Ease.Linear);
            
            piece.GetComponent<MeshRenderer>().material = magicObject.transform.GetChild(current).GetComponent<MeshRenderer>().material;

            // SetParent adds each piece as the last child, so indices 0 to total-1 still refer to
            // the original children.
            piece.transform.SetParent(magicObject.transform);
            piece.transform.rotation = currentRot;
            piece.transform.localScale = currentScale;
            piece.transform.DOMove(currentPos, timeSpeed, false).OnComplete(() =>
            {
                current += 1;
                ConstructionMagic(current);
            });
        }
    }

    /// <summary>
    /// This variant copies the child's mesh and grows the piece on each axis. Its completion
    /// callback calls ConstructionMagic, so this variant handles only the first piece. Its n &gt;=
    /// total branch runs only when the magic object has no children.
    /// </summary>
    void ConstructionMagicFromStart(int n)
    {
        if (n >= total)
        {
            transform.GetComponent<MeshRenderer>().enabled = false;
            StartCoroutine(WaitForComplete());
            placingPrefab.SetActive(false);

        }
        else
        {
            orgScale -= new Vector3(orgScale.x / total, orgScale.y / total, orgScale.z / total);
            transform.DOScale(orgScale, timeSpeed);

            currentPos = magicObject.transform.GetChild(current).transform.position;
            currentRot = magicObject.transform.GetChild(current).transform.rotation;
            currentScale = magicObject.transform.GetChild(current).transform.localScale;

            GameObject piece = Instantiate(placingPrefab, transform.position, currentRot);
            
            piece.GetComponent<MeshRenderer>().material = magicObject.transform.GetChild(current).GetComponent<MeshRenderer>().material;

            piece.transform.SetParent(magicObject.transform);
            piece.GetComponent<MeshFilter>().mesh = magicObject.transform.GetChild(current).GetComponent<MeshFilter>().mesh;
            piece.transform.rotation = currentRot;
            piece.transform.DOScaleX(currentScale.x, timeSpeed);
            piece.transform.DOScaleY(currentScale.y, timeSpeed);
            piece.transform.DOScaleZ(currentScale.z, timeSpeed);

            piece.transform.DOMove(currentPos, timeSpeed, false).OnComplete(() =>
            {
                current += 1;
                ConstructionMagic(current);
            });
        }
    }

    /// <summary>
    /// The wait uses scaled game time.
    /// </summary>
    IEnumerator WaitForComplete()
    {
        yield return new WaitForSeconds(3);
        FindObjectOfType<MissionAI>().MissionDone();
    }
}
