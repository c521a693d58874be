using UnityEngine;

/// <summary>
/// The tower crane hook: carries the first pickable object it touches while it holds nothing.
/// </summary>
public class HookPick : MonoBehaviour {
    /// <summary>
    /// Static, so MissionAI can set them for the next pick. once makes the first pick of a step
    /// report MissionDone.
    /// </summary>
    public static bool once = true, picked;
    public string[] pickableObjects;
    public GameObject pickedObject;

    void Start()
    {
        once = true;
        picked = false;
    }

    void OnTriggerEnter(Collider other)
    {
        foreach (string item in pickableObjects)
        {
            if (other.tag == item && !picked)
            {
                pickedObject = other.gameObject;
                pickedObject.transform.SetParent(transform);
                pickedObject.GetComponent<Rigidbody>().useGravity = false;
                pickedObject.GetComponent<Rigidbody>().isKinematic = true;
                picked = true;
                if (once)
                {
                    once = false;
                    FindObjectOfType<MissionAI>().MissionDone();
                }
            }
        }
    }
}
