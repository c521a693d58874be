/*
 * Reveals a road surface stage by stage. Start hides this quad and, by Preferences level, gives it
 * the next stage's material, while mainSingleQuad takes the previous stage's material with a
 * tiling tween. When a collider tagged level3 to level6 enters, the quad is shown, and two seconds
 * later MissionAI.MissionDone is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class roadConstruction : MonoBehaviour {
    public MeshRenderer mainSingleQuad;
    public MeshRenderer thisQuad;
    public Material level3;
    public Material level4;
    public Material level5;
    public Material level6;
    // Use this for initialization
    void Start () {
        // Any inspector value of thisQuad is replaced by this object's own renderer.
        thisQuad = GetComponent<MeshRenderer>();
        thisQuad.enabled = false;
        // Levels are checked in pairs seven apart (3/10, 5/12, 6/13, 7/14); any other level keeps
        // the materials set in the inspector.
        if(Preferences.Instance.Level == 3 || Preferences.Instance.Level == 10) {
            thisQuad.material = level3;
        }
        if (Preferences.Instance.Level == 5 || Preferences.Instance.Level == 12)
        {
            // For example, at level 12 mainSingleQuad shows level3 tiled 10×10 and this quad gets
            // level4, ready for the next trigger.
            mainSingleQuad.material = level3;
            mainSingleQuad.material.DOTiling(new Vector2(10, 10), 1f);
            thisQuad.material = level4;
        }
        if (Preferences.Instance.Level == 6 || Preferences.Instance.Level == 13)
        {
            mainSingleQuad.material = level4;
            mainSingleQuad.material.DOTiling(new Vector2(2, 2), 1f);
            thisQuad.material = level5;
        }
        if (Preferences.Instance.Level == 7 || Preferences.Instance.Level == 14)
        {
            mainSingleQuad.material = level5;
            mainSingleQuad.material.DOTiling(new Vector2(10, 10), 1f);
            thisQuad.material = level6;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "level3")
        {
            // Disabling its own BoxCollider makes the reveal happen once per quad; the level4 to
            // level6 branches only enable the renderer, without a fade.
            GetComponent<BoxCollider>().enabled = false;
            thisQuad.enabled = true;
            // The 5-second fade to 1 starts once the quick fade to 0 ends, so the road appears
            // gradually instead of popping in.
            thisQuad.material.DOFade(0f,0.1f).OnComplete(() => thisQuad.material.DOFade(1f, 5f));
            StartCoroutine(waitForComplete());
        }
        if (other.tag == "level4")
        {
            GetComponent<BoxCollider>().enabled = false;
            thisQuad.enabled = true;
            StartCoroutine(waitForComplete());
        }
        if (other.tag == "level5")
        {
            GetComponent<BoxCollider>().enabled = false;
            thisQuad.enabled = true;
            StartCoroutine(waitForComplete());
        }
        if (other.tag == "level6")
        {
            GetComponent<BoxCollider>().enabled = false;
            thisQuad.enabled = true;
            StartCoroutine(waitForComplete());
        }
    }
    IEnumerator waitForComplete()
    {
        yield return new WaitForSeconds(2f);
        print("Mission Done Called");
        FindObjectOfType<MissionAI>().MissionDone();
    }
}
