/*
 * Builds four walls piece by piece with tweens. Start seeds each of its first four children from
 * that child's first child. GenerateRow lays pieces one unit apart along local X, and Make stacks
 * a column of pieces up local Y from each one. A coroutine then calls GameManager.LevelComplete
 * after 18 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MakingWalls : MonoBehaviour {
    Transform p1;
    Transform p2;
    Transform p3;
    Transform p4;
    Transform lastOne;
    int tempRow;
    int tempCol;
    int totalRowSize1;
    int totalRowSize2;
    int totalColSize1;
    int totalColSize2;
    public GameObject wallPrefab;
    Vector3 pos = Vector3.zero;
    Vector3 rot = new Vector3(0, 180f,-90f);
    public GameObject wallArrows;
    public Transform newTarget;
    Vector3 oneSize;
    Transform[] row;
    // Use this for initialization
    void Start() {
        wallArrows.SetActive(false);
        tempRow = 0;
        tempCol = 0;
        totalColSize1= 6;
        totalRowSize1 = 11;
        totalColSize2 = 6;
        totalRowSize2 = 15;
        oneSize = Vector3.one;
        p1 = transform.GetChild(0);
        lastOne = p1.GetChild(0);
        // Children 0 and 2 get 11 row pieces and children 1 and 3 get 15; with the seed column, a
        // 15-piece wall ends with 15 + 15×6 + 6 = 111 pieces.
        GenerateRow(0, p1.gameObject, totalRowSize1);
        Make(lastOne, 0, p1.gameObject, totalColSize1);

        p2 = transform.GetChild(1);
        lastOne = p2.GetChild(0);
        GenerateRow(0, p2.gameObject, totalRowSize2);
        Make(lastOne, 0, p2.gameObject, totalColSize2);

        p3 = transform.GetChild(2);
        lastOne = p3.GetChild(0);
        GenerateRow(0, p3.gameObject, totalRowSize1);
        Make(lastOne, 0, p3.gameObject, totalColSize1);

        p4 = transform.GetChild(3);
        lastOne = p4.GetChild(0);
        GenerateRow(0, p4.gameObject, totalRowSize2);
        Make(lastOne, 0, p4.gameObject, totalColSize2);
        // 18 s outlasts the longest wall: its last row piece settles at 15×0.8 = 12 s, and that
        // piece's six-piece column settles at 16.8 s, plus a 0.2 s straighten.
        StartCoroutine(waitComplete());
    }

    IEnumerator waitComplete() {
        yield return new WaitForSeconds(18);
        FindObjectOfType<GameManager>().LevelComplete();
    }

    void GenerateRow(int current,GameObject p,int totalRow)
    {
        if(current >= totalRow)
        {
            return;
        }
        GameObject temp = Instantiate(wallPrefab, lastOne.position, Quaternion.identity);
        temp.transform.SetParent(p.transform);
        temp.transform.localScale = oneSize;
        // Copying localPosition works because lastOne shares parent p, which holds for the seed
        // child and for every piece parented here.
        temp.transform.localPosition = lastOne.localPosition;
        temp.transform.DOLocalMoveX((lastOne.localPosition.x -1), 0.5f);
        temp.transform.DOLocalRotate(new Vector3(0, 0, -180), 0.8f, RotateMode.Fast).OnComplete(() => {
            temp.transform.DOLocalRotate(Vector3.zero, 0.2f, RotateMode.Fast);
            // The shared lastOne is set and read within this same callback, so the four walls,
            // whose callbacks interleave, each continue from their own last piece.
            lastOne = temp.transform;
            current++;
            // Columns grown from row pieces always get six pieces, whatever column size the wall
            // was seeded with.
            Make(lastOne, 0, p,6);
            // Each step runs from a tween callback on a later frame, so this recursion does not
            // nest on the call stack.
            GenerateRow(current,p,totalRow);
        });
    }
    void Make(Transform last, int current, GameObject p,int totalCol) {
        if(current >= totalCol)
        {
            return;
        }
        GameObject temp = Instantiate(wallPrefab, last.position, Quaternion.identity);
        temp.transform.SetParent(p.transform);
        temp.transform.localScale = oneSize;
        temp.transform.localPosition = last.localPosition;
        temp.transform.localRotation = last.localRotation;
        // Each column piece starts at its predecessor, slides one unit up while flipping on X,
        // then straightens in 0.2 s before the next piece is made.
        temp.transform.DOLocalMoveY((last.localPosition.y + 1), 0.5f);
        temp.transform.DOLocalRotate(new Vector3(-180,  0, 0), 0.8f, RotateMode.Fast).OnComplete(() => {
            temp.transform.DOLocalRotate(Vector3.zero, 0.2f, RotateMode.Fast);
            current++;
            Make(temp.transform, current, p,totalCol);
        });
    }
}
