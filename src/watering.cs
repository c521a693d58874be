using UnityEngine;

public class watering : MonoBehaviour {
    public GameObject waterParticles;
    public GameObject pivot;
    public GameObject wateringBtn;
    int count;
	// Use this for initialization
	void Start () {
        waterParticles.SetActive(false);
        pivot.GetComponent<BoxCollider>().enabled = false;
        count = 2;
    }
	/// <summary>
	/// The watering button: turns on the water particles and the pivot collider.
	/// </summary>
	public void WateringP() {
        waterParticles.SetActive(true);
        pivot.GetComponent<BoxCollider>().enabled = true;
    }
}
