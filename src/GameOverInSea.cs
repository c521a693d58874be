/*
 * Ends the game through GameManager when a Car-tagged collider enters this trigger.
 */
using UnityEngine;

public class GameOverInSea : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Car")
        {
            FindObjectOfType<GameManager>().GameOver();
        }
    }
}
