/*
 * Types a message into printText one character at a time, appending to whatever text is already
 * there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TypeWriter : MonoBehaviour
{
    public Text printText;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TextType(string passMsg)
    {
        StartCoroutine(TypeText(passMsg));
    }

    IEnumerator TypeText(string msg)
    {
        foreach (char letter in msg.ToCharArray())
        {
            printText.text += letter;
            // Each letter waits one frame and then 0.1 s, so 20 letters take about 2 s plus 20
            // frames.
            yield return 0;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
