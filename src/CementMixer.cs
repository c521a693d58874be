/*
 * Unloads the mixer while U is held. The parking unload button is hidden and the thrower and its
 * collider run for eight seconds, after which the player's rigidbody constraints are cleared and
 * the mission is reported done.
 */
using UnityEngine;
using DG.Tweening;
using ControlFreak2;
public class CementMixer : MonoBehaviour
{
    public Transform mixer;
    public GameObject thrower;
    Vector3 angle;
    bool once = true;
    void Start()
    {
        angle = mixer.localEulerAngles;
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    void UnLoadMixer()
    {
        once = false;
        FindObjectOfType<MixerParking>().mixerUnloadButton.SetActive(false);
        thrower.SetActive(true);
        thrower.GetComponent<CapsuleCollider>().enabled = true;
        // Tweening to the current scale changes nothing; the tween acts only as an eight-second
        // timer for OnComplete.
        transform.DOScale(transform.localScale, 8).OnComplete(() =>
        {
            thrower.SetActive(false);
            GameObject.FindGameObjectWithTag("MainPlayer").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            thrower.GetComponent<CapsuleCollider>().enabled = false;
            FindObjectOfType<MissionAI>().MissionDone();
            once = true;
        });
    }
    void FixedUpdate()
    {
        if (CF2Input.GetKey(KeyCode.U) && once)
        {
            UnLoadMixer();
        }
    }
}
