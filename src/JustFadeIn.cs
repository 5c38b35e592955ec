/*
 * Fades the Canvas Fader image from opaque to transparent when the scene starts, lowering alpha by
 * 0.01 every 0.01 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JustFadeIn : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        GameObject canvas = GameObject.Find("Canvas");
        GameObject fader = canvas.transform.Find("Fader").gameObject;
        Color colorvar = fader.GetComponent<Image>().color;
        // Alpha is set to 1 on the first step whatever the fader held before, so the fade starts
        // from fully covered.
        for (float ft = 1f; ft > 0; ft -= 0.01f) {
            colorvar = fader.GetComponent<Image>().color;
            colorvar.a = ft;
            fader.GetComponent<Image>().color = colorvar;
            yield return new WaitForSeconds(.01f);
        }
    }

}
