/*
 * Shows a house in two stages on contact: the bare structure appears when a collider tagged Rope
 * enters and the finished house when one tagged Paint enters, each with a spawned particle. Both
 * start hidden, and on level 4 the structure is shown two seconds after start with no contact
 * needed.
 */
using UnityEngine;
public class AutoHousing : MonoBehaviour
{
    GameObject houseStructure, completeHouse;
    public GameObject particle, paintParticle;
    MeshRenderer structure, complete;
    void Start()
    {
        // Child order matters: index 0 must be the bare structure and index 1 the finished house.
        houseStructure = transform.GetChild(0).gameObject;
        completeHouse = transform.GetChild(1).gameObject;
        structure = houseStructure.GetComponent<MeshRenderer>();
        complete = completeHouse.GetComponent<MeshRenderer>();
        houseStructure.SetActive(false);
        completeHouse.SetActive(false);
        Invoke("LateStart", 2f);
    }

    void LateStart()
    {
        if (Preferences.Instance.Level == 4)
        {
            houseStructure.SetActive(true);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Rope")
        {
            Instantiate(particle, transform.position, Quaternion.identity);
            houseStructure.SetActive(true);
        }
        if (other.tag == "Paint")
        {
            Instantiate(paintParticle, transform.position, Quaternion.identity);
            completeHouse.SetActive(true);
        }
    }
}
