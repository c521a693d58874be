using UnityEngine;
using DG.Tweening;
public class AutoLift : MonoBehaviour
{
    public GameObject forkLifter, frontUp, frontDown, baseLifter;
    void Start()
    {
        frontUp.SetActive(true);
        frontDown.SetActive(false);
    }
    /// <summary>
    /// Raises the base to local Y 0.06349 over 8 seconds at constant speed. Player control stays
    /// off until the tween completes, which then shows frontDown so the next contact lowers it.
    /// </summary>
    void MoveUp()
    {
        baseLifter.transform.DOLocalMoveY(0.06349f, 8).OnComplete(() => {
            GameObject.FindGameObjectWithTag("MainPlayer").GetComponent<RCC_CarControllerV3>().canControl = true;
            frontUp.SetActive(false);
            frontDown.SetActive(true);
        }).SetEase(Ease.Linear);
    }
    /// <summary>
    /// Lowers the base to local Y 0.05316 and hides both markers, so later lifter contacts start no
    /// move.
    /// </summary>
    void MoveDown()
    {
        baseLifter.transform.DOLocalMoveY(0.05316f, 8).OnComplete(() => {
            GameObject.FindGameObjectWithTag("MainPlayer").GetComponent<RCC_CarControllerV3>().canControl = true;
            frontUp.SetActive(false);
            frontDown.SetActive(false);
        }).SetEase(Ease.Linear);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Lifter")
        {
            // Control is taken away here and handed back only in the tween's completion callback.
            // Which move runs depends on which front marker is active.
            GameObject.FindGameObjectWithTag("MainPlayer").GetComponent<RCC_CarControllerV3>().canControl = false;
            if (frontUp.activeInHierarchy)
            {
                MoveUp();
            }
            if (frontDown.activeInHierarchy)
            {
                MoveDown();
            }
        }
    }
}
