/*
 * Runs the loader's dump action. The loading button is shown while a loaderTruck collider is
 * inside, and it is hidden with a briefing when the truck leaves. Holding B enables the Animator
 * and, two seconds later, shrinks and regrows throwingMaterial while showing throwingParticle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using ControlFreak2;

public class LoadingPlace : MonoBehaviour {
    public GameObject movingBody;
    public GameObject throwingParticle;
    public GameObject throwingMaterial;
    public Transform loadingBtn;
    int count;
    bool once = true;
	// Use this for initialization
	void Start () {
        GetComponent<Animator>().enabled = false;
        loadingBtn.gameObject.SetActive(false);
        throwingParticle.SetActive(false);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "loaderTruck")
        {
            loadingBtn.gameObject.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "loaderTruck")
        {
            loadingBtn.gameObject.SetActive(false);
            FindObjectOfType<MissionAI>().ShowMissionBriefing("Drive loader to the next objective.");
        }
    }
    void Throw() {
        count++;
        if (once) {
            GetComponent<Animator>().enabled = true;
        }
        StartCoroutine(ThrowParticle());
    }
    IEnumerator ThrowParticle() {
        yield return new WaitForSeconds(2);
        // The material shrinks to zero over 2 s, then returns to 0.4 by 0.5 by 0.4 in half a
        // second.
        throwingMaterial.transform.DOScale(Vector3.zero, 2).SetEase(Ease.Linear).OnComplete(()=> {
            throwingMaterial.transform.DOScale(new Vector3(0.4f, 0.5f, 0.4f), 0.5f);
        });
        throwingParticle.SetActive(true);
    }

    private void FixedUpdate()
    {
        // GetKey is true on every physics step while B is held, whether or not the truck is
        // inside, so each such step starts another Throw coroutine.
        if (CF2Input.GetKey(KeyCode.B))
        {
            loadingBtn.gameObject.SetActive(false);
            Throw();
        }
    }
}
