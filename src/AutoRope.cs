using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AutoRope : MonoBehaviour
{
    public GameObject ropeHouse, shipAutoHouse;
    private void OnTriggerEnter(Collider other)
    {
        // An island contact shows the ship house at once and hides the rope house one second
        // later. A ship contact swaps them back immediately.
        if (other.tag == "IslandAutoHouse")
        {
            StartCoroutine(wait1());
            shipAutoHouse.SetActive(true);
        }
        if (other.tag == "ShipAutoHouse")
        {
            ropeHouse.SetActive(true);
            shipAutoHouse.SetActive(false);
        }
    }
    IEnumerator wait1()
    {
        yield return new WaitForSeconds(1);
        ropeHouse.SetActive(false);
    }
    IEnumerator wait2()
    {
        yield return new WaitForSeconds(0.5f);
        ropeHouse.SetActive(true);
        shipAutoHouse.SetActive(false);
    }
}
