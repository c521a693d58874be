/*
 * Touching a "Well" trigger fills the hand with sand and advances a dig count that shrinks the
 * well and tweens a progress bar and label. Touching a "GarbageBox" while holding sand empties the
 * hand. The flags once, canDrop and picked gate this pick-then-drop cycle, and the drop tween's
 * callback resets them. After the third pick's drop, the parent vehicle loses control and level
 * completion is reported three seconds later.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PickDropHandExcavator : MonoBehaviour
{
    public GameObject dropParticle;
    public GameObject sandInHand;
    public GameObject greenWell;
    public GameObject OrgWell;
    GameObject well;
    bool canDrop;
    Vector3 orgSize;
    int count;
    public Image fillPercentage;
    public Text textPercent;
    bool once = true;
    /// <summary>
    /// Static, so this flag is shared by every instance.
    /// </summary>
    public static bool picked = false;
    void Start()
    {
        dropParticle.SetActive(false);
        sandInHand.SetActive(false);
        orgSize = sandInHand.transform.localScale;
        fillPercentage.fillAmount = 0;
        textPercent.text = "0%";
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Well" && once)
        {
            // Blocks further picks until a drop's callback sets this back.
            once = false;
            well = other.gameObject;
            sandInHand.SetActive(true);
            canDrop = true;
            picked = true;
            greenWell.SetActive(false);
           count++;
            DepthWell(count);
        }

        if (other.tag == "GarbageBox" && picked)
        {
            DropObject();


        }
    }

    /// <summary>
    /// The argument is the count after its increment, so 1 to 3; other values change nothing.
    /// </summary>
    void DepthWell(int n)
    {
        switch (n)
        {
            case 1:
                OrgWell.transform.DOScaleY(5,1f);
                fillPercentage.DOFillAmount(0.33f, 5);
                textPercent.DOText("33%",5);
                break;

            case 2:
                OrgWell.transform.DOScaleY(3, 1f);
                fillPercentage.DOFillAmount(0.66f, 5);
                textPercent.DOText("66%", 5);
                break;


            case 3:
                greenWell.SetActive(false);
                OrgWell.transform.DOScaleY(0, 1f);
                fillPercentage.DOFillAmount(1f, 5);
                textPercent.DOText("99%", 5);
                // Disables the collider of the first object tagged "Well", so no fourth pick can
                // start.
                GameObject.FindGameObjectWithTag("Well").GetComponent<BoxCollider>().enabled = false;
                break;
        }
    }


    void DropObject()
    {
        if (!canDrop)
        {
            return;
        }
        // Prevents a second drop from starting while the shrink tween runs.
        canDrop = false;
        dropParticle.SetActive(true);
        
        sandInHand.transform.DOScale(Vector3.zero,1f).OnComplete(() =>
        {
            sandInHand.SetActive(false);
            dropParticle.SetActive(false);
            // A zero-duration tween restores the stored size for the next pick.
            sandInHand.transform.DOScale(orgSize, 0f);
            canDrop = true;
            once = true;
            picked = false;
            greenWell.SetActive(true);
            if(count == 3)
            {
                StartCoroutine(WaitComplete());
                // Runs after the line above, so the green well stays hidden once the level is
                // ending.
                greenWell.SetActive(false);
            }
        });
      
    }

    IEnumerator WaitComplete()
    {
        yield return new WaitForSeconds(3f);
        transform.GetComponentInParent<RCC_CarControllerV3>().canControl = false;
        FindObjectOfType<GameManager>().LevelComplete();
        
    }
}
