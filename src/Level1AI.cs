/*
 * Shows tree-work progress: Awake counts Tree-tagged objects, and each FillBar call adds one and
 * displays the share scaled by 1.35. From a 0.6 share it calls GameManager.LevelComplete, and it
 * snaps the display to 100% once the five-second Timer has fired.
 */
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ControlFreak2;

public class Level1AI : MonoBehaviour {
    public Text workPercentValue;
    public Image workPercentFillImg;
    public GameObject completeWork;
    private float p;
    private float total;
    private float remaining;
    private bool infiniteLogicEnd;
    // Use this for initialization
    void Start () {
        remaining = 1;
        infiniteLogicEnd = false;
        Invoke("Timer", 5);
    }
    private void Awake()
    {
        total = GameObject.FindGameObjectsWithTag("Tree").Length;
        print("total objects" + total);
    }

    public void FillBar() {
        remaining++;
        p = remaining / total;
        // Example: total 20 and remaining 12 give p 0.6, text 81.0% and fill 0.81, which also
        // passes the completion check below.
        workPercentValue.text = (p * 100 * 1.35f).ToString("F1") + "%";
        print("....... Percent" + (p * 100 * 1.35f));
        workPercentFillImg.DOFillAmount(p * 1.35f, 1f);
        if (p >= 0.6f)
        {
            if (infiniteLogicEnd) {
                workPercentValue.text =  "100%";
                workPercentFillImg.DOFillAmount(1f, 0.1f);
                completeWork.transform.DOScale(Vector3.zero, 0.1f);
            }
            FindObjectOfType<GameManager>().LevelComplete();
        }
    }
    void Timer() {
        infiniteLogicEnd = true;
    }
}
