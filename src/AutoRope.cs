/*
 * Swaps which house model is shown as this object enters trigger zones. An island zone shows the
 * ship house at once and hides the rope house one second later, and a ship zone swaps them back
 * immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AutoRope : MonoBehaviour
{
    public GameObject ropeHouse, shipAutoHouse;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "IslandAutoHouse")
        {
            StartCoroutine(WaitHideRopeHouse());
            shipAutoHouse.SetActive(true);
        }
        if (other.tag == "ShipAutoHouse")
        {
            ropeHouse.SetActive(true);
            shipAutoHouse.SetActive(false);
        }
    }
    IEnumerator WaitHideRopeHouse()
    {
        yield return new WaitForSeconds(1);
        ropeHouse.SetActive(false);
    }
    IEnumerator WaitSwapBack()
    {
        yield return new WaitForSeconds(0.5f);
        ropeHouse.SetActive(true);
        shipAutoHouse.SetActive(false);
    }
}
