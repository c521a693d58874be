/*
 * When a Crane or AutoCranes collider enters, shows its second child and hides this lamp, unless
 * that child is already active.
 */
using UnityEngine;

public class LampOnCrane : MonoBehaviour {

	private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Crane" || other.tag=="AutoCranes")
        {
            if (other.transform.GetChild(1).gameObject.activeInHierarchy)
            {
                return;
            }
            other.transform.GetChild(1).gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
