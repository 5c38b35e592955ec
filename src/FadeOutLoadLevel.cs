/*
 * Fades the Canvas Fader image from transparent to opaque over roughly 100 steps of 0.01 s, then
 * shows the Canvas Loading object and loads NameOfScene. StartFadeOut begins the process, and the
 * Canvas objects are looked up by name once the fade starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeOutLoadLevel : MonoBehaviour
{
    public string NameOfScene;

    public void StartFadeOut()
    {
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        GameObject canvas = GameObject.Find("Canvas");
        GameObject fader = canvas.transform.Find("Fader").gameObject;
        Color colorvar = fader.GetComponent<Image>().color;
        for (float ft = 0f; ft < 1f; ft += 0.01f) {
            colorvar = fader.GetComponent<Image>().color;
            colorvar.a = ft;
            fader.GetComponent<Image>().color = colorvar;
            yield return new WaitForSeconds(.01f);
        }
        // Loading is shown only once the fader is opaque, just before the scene load is requested.
        canvas.transform.Find("Loading").gameObject.SetActive(true);
        _LoadScene(NameOfScene);
    }

    public void _LoadScene(string NameOfScene)
    {
        SceneManager.LoadScene(NameOfScene);
    }
}
