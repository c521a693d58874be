/*
 * Slides the panel to the world origin over five seconds, holds it there for five seconds, then
 * returns it to its starting position in one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class helpingFriendsPanel : MonoBehaviour {
    Vector3 currentPos;
	// Use this for initialization
	void Start () {
        currentPos = transform.position;
        transform.DOMove(Vector3.zero, 5f).OnComplete(() => {
            StartCoroutine(goToPos());
        });
    }
   IEnumerator goToPos() {
        yield return new WaitForSeconds(5f);
        transform.DOMove(currentPos, 1f);
    }
}
