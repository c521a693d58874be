/*
 * Clears trees the bulldozer touches. Each tree is untagged and its collider disabled so that it
 * counts once, and a pile particle spawns while the tree shrinks away over one second. The level
 * bar then advances.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class CleanerBulldozer : MonoBehaviour
{
    public Text workPercentValue;
    public Image workPercentFillImg;
    public Level1AI levelAI;
    Vector3 zero = new Vector3(0, 0, 0);
    float p, total, remaining;
    Vector3 scalling;
    public GameObject particleOfPile;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Tree")
        {
            other.tag = "Untagged";
            other.GetComponent<BoxCollider>().enabled = false;
            GameObject temp = Instantiate(particleOfPile, other.transform.position, Quaternion.identity);
            other.transform.DOScale(zero, 1).SetEase(Ease.Linear).OnComplete(() =>
            {
                Destroy(temp);
            });
            levelAI.FillBar();
        }
    }
}
