/*
 * Plays a house-placing sequence: Placer switches to myCam and hides the placer button's first
 * child. It then drives a chain of one-second tweens that lower and raise the first child twice,
 * around a rotation and an X stretch. A coroutine restores rccCam after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HouseMakingShip : MonoBehaviour {

    public GameObject rccCam;
    public GameObject myCam;
	public void Placer(){
        rccCam.SetActive(false);
        myCam.SetActive(true);
        GameObject.FindGameObjectWithTag("HousePlacerBtn").transform.GetChild(0).gameObject.SetActive(false);
        StartCoroutine(wait());
        // Each tween starts in the previous one's OnComplete, so the eight steps run in order over
        // about eight seconds. The camera switches back at 3 s while the chain is still moving.
        transform.GetChild(0).DOLocalMoveY(7.4f,1f).OnComplete(()=> {
            transform.GetChild(0).DOLocalMoveY(25f, 1f).OnComplete(() => {
                transform.DOLocalRotate(new Vector3(0, -142f, 0), 1f).OnComplete(() => {
                    transform.DOScaleX(1.4f, 1f).OnComplete(() => {
                        transform.GetChild(0).DOLocalMoveY(7.4f, 1f).OnComplete(() => {
                            transform.GetChild(0).DOLocalMoveY(25f, 1f).OnComplete(() => {
                                transform.DOScaleX(1f, 1f).OnComplete(() => {
                                    transform.DOLocalRotate(new Vector3(0, -90f, 0),1f);
                                }).SetEase(Ease.Linear);

                            }).SetEase(Ease.Linear);
                        }).SetEase(Ease.Linear);
                    }).SetEase(Ease.Linear);
                }).SetEase(Ease.Linear);
            });
        }).SetEase(Ease.Linear);
    }
    IEnumerator wait() {
        yield return new WaitForSeconds(3);
        myCam.SetActive(false);
        rccCam.SetActive(true);
    }
}
