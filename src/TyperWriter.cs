/*
 * Typewriter effect: takes the Text's authored content at Awake, clears it, and appends one
 * character every textTimer seconds until the whole string shows again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
public class TyperWriter : MonoBehaviour
{
    Text txt;
    string story;
    public float textTimer;

    void Awake()
    {
        txt = GetComponent<Text>();
        story = txt.text;
        txt.text = string.Empty;
        StartCoroutine("PlayText");

    }

    IEnumerator PlayText()
    {
        foreach(char c in story)
        {
            txt.text += c;
            yield return new WaitForSeconds(textTimer);
        }
    }

  
}
