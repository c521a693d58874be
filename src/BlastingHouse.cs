/*
 * Lets a house be blown up. A collider tagged Bomb is destroyed on entry, which shows the bomb
 * inside and its button and arms the house. Pressing B then spawns the blast, hides the house and
 * points the free-look camera at lv_cam_tg, and level completion follows five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ControlFreak2;
using UnityStandardAssets.Cameras;
using DG.Tweening;
public class BlastingHouse : MonoBehaviour
{
    MeshRenderer rendererOfThisHouse;
    public GameObject blastParticle, bombInsideHouse, indicatorPlace;
    public Transform bombBtn;
    bool thisOne;

    void Start()
    {
        rendererOfThisHouse = transform.GetComponent<MeshRenderer>();
        bombInsideHouse.SetActive(false);
        bombBtn.gameObject.SetActive(false);
    }

    void BombFire()
    {
        thisOne = false;
        bombInsideHouse.SetActive(false);
        Instantiate(blastParticle, transform.position, Quaternion.identity);
        indicatorPlace.SetActive(false);
        // The house is only hidden here, not destroyed, because the five-second completion
        // coroutine runs on this object. Destruction is put off to six seconds so that the
        // coroutine finishes first.
        rendererOfThisHouse.enabled = false;
        bombBtn.gameObject.SetActive(false);
        StartCoroutine(WaitForComplete());
        Destroy(gameObject, 6);
        FindObjectOfType<FreeLookCam>().SetTarget(GameObject.Find("lv_cam_tg").transform);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bomb")
        {
            thisOne = true;
            Destroy(other.gameObject);
            bombInsideHouse.SetActive(true);
            bombBtn.gameObject.SetActive(true);
        }
    }

    IEnumerator WaitForComplete()
    {
        yield return new WaitForSeconds(5);
        FindObjectOfType<GameManager>().LevelComplete();
    }

    /// <summary>
    /// The B key is polled every physics step; it fires once, and only with a bomb inside.
    /// </summary>
    void FixedUpdate()
    {
        if (thisOne && CF2Input.GetKey(KeyCode.B))
        {
            BombFire();
        }
    }
}
