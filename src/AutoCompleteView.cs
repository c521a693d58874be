/*
 * Runs a timed level ending: on start it hides myWork, shows friendsWork and the camera, and
 * disables the CarControl-tagged object except on level 3. After 30 seconds it shows
 * finalViewWork, fades the black screen in over 0.1 seconds and out over 3, then calls
 * LevelComplete on the GameManager five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AutoCompleteView : MonoBehaviour
{
    public GameObject myWork;
    public GameObject friendsWork;
    public GameObject finalViewWork;
    public GameObject cam;
    public Transform blackScreen;

    void Start()
    {
       
        myWork.SetActive(false);
        cam.SetActive(true);
        friendsWork.SetActive(true);
        if (Preferences.Instance.Level != 3)
        {
            // FindGameObjectWithTag returns null when no active object carries this tag, and
            // calling SetActive on that null would throw.
            GameObject.FindGameObjectWithTag("CarControl").SetActive(false);
        }

        StartCoroutine(Magic());
    }

    IEnumerator Magic()
    {
        yield return new  WaitForSeconds(30);
        blackScreen.gameObject.SetActive(true);
        finalViewWork.SetActive(true);
        myWork.SetActive(false);
        friendsWork.SetActive(false);
        // The fade out starts once the fade to black ends.
        blackScreen.GetComponent<Image>().DOFade(1, 0.1f).OnComplete(() =>
        blackScreen.GetComponent<Image>().DOFade(0, 3).OnComplete(() =>
        {
            blackScreen.gameObject.SetActive(false);
            StartCoroutine(WaitComplete());
        }));
    }

    IEnumerator WaitComplete()
    {
        yield return new WaitForSeconds(5);
        FindObjectOfType<GameManager>().LevelComplete();
    }

}
