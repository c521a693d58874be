/*
 * Counts each entry into a Well-tagged trigger in n and shows this object's first child, which is
 * cached in Start.
 */
using UnityEngine;

public class ExcavatorHand : MonoBehaviour {
    Transform objectInHand;
    int n;
    void Start () {

        objectInHand = transform.GetChild(0);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Well")
        {
            n++;
            objectInHand.gameObject.SetActive(true);
        }
    }
}
