/*
 * Hides the cubeAnimation object when a Hook- or PillerFork-tagged collider enters.
 */
using UnityEngine;

public class HideCubeAnim : MonoBehaviour {
    public GameObject cubeAnimation;
	private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Hook" || other.tag == "PillerFork")
        {
            cubeAnimation.SetActive(false);
        }
    }
}
