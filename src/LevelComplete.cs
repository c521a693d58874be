/*
 * Pulses its scale with two back-to-back two-second punches and calls GameManager.LevelComplete
 * when a Cement-tagged collider enters.
 */
using UnityEngine;
using DG.Tweening;

public class LevelComplete : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Punching();
    }
    private void Punching() {
        transform.DOPunchScale(new Vector3(0.002941437f, 0.002941436f, 0.002941436f), 2f, 5, 0.5f).OnComplete(() => {
            transform.DOPunchScale(new Vector3(0.002741437f, 0.002741436f, 0.002741436f), 2f, 5, 0.5f);
        });
        // Rescheduling every 5 s leaves about 1 s idle after the 4 s of punches before the next
        // round.
        Invoke("Punching", 5f);
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Cement")
        {
            FindObjectOfType<GameManager>().LevelComplete();
        }
    }
}
