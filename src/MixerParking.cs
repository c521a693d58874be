using UnityEngine;

/// <summary>
/// A parking place of the concrete mixer: driving in shows the unload button and holds the mixer
/// until CementMixer frees it.
/// </summary>
public class MixerParking : MonoBehaviour {
    public GameObject mixerUnloadButton;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "MainPlayer")
        {
            // The collider goes off so the place counts once; the object stays for CementMixer.
            GetComponent<BoxCollider>().enabled = false;
            mixerUnloadButton.SetActive(true);
            other.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            FindObjectOfType<MissionAI>().MissionDone();
        }
    }
}
