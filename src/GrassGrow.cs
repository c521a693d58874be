/*
 * Tracks grass progress: Awake counts Grass-tagged objects, each grass this trigger touches is
 * counted once, and FillBar turns the count into percent text and a fill tween, calling
 * MissionAI.MissionDone from a 0.6 share on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GrassGrow : MonoBehaviour {
    public Text workPercentValue;
    public Image workPercentFillImg;
    public Material grassMat;
    private float p;
    private float total;
    private float remaining;
	// Use this for initialization
    private void Awake()
    {
        total = GameObject.FindGameObjectsWithTag("Grass").Length;
        print("total objects"+ total);
        remaining = 0;
    }
    void Start () {
        // Start adds the first count before any grass is touched; with total 10 the bar opens at
        // 10.0%, and five more grass reach 0.6.
        FillBar();
    }

    private void OnTriggerEnter(Collider Other)
    {
        if(Other.tag == "Grass")
        {
            // Retagging and disabling the collider stop the same grass from being counted again.
            Other.tag = "Untagged";
            Other.GetComponent<BoxCollider>().enabled = false;
            Other.GetComponent<MeshRenderer>().material = grassMat;
            FillBar();
        }
    }

    public void FillBar() {
        remaining++;
        p = remaining / total;
        workPercentValue.text = (p * 100).ToString("F1") + "%";
        workPercentFillImg.DOFillAmount(p, 1f);
        if (p >= 0.6f)
        {
            FindObjectOfType<MissionAI>().MissionDone();
        }
    }
}
