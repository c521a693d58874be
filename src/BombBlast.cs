/*
 * When a vehicle body hits this bomb, its particle is shown and the game ends 1.5 seconds later,
 * just before the bomb is destroyed at two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class BombBlast : MonoBehaviour
{
    public GameObject bombParticle;
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "vehicleBody")
        {
            bombParticle.SetActive(true);
            Destroy(gameObject, 2f);
            StartCoroutine(WaitOver());
        }
    }
    IEnumerator WaitOver()
    {
        yield return new WaitForSeconds(1.5f);
        FindObjectOfType<GameManager>().GameOver();
    }
}
