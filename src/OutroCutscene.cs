/*
 * Plays an outro video and then loads MainMenu. StartCutscene blocks pausing through Gamemode,
 * stops the CameraScript follow and fades the Canvas Fader to opaque. The camera's far clip plane
 * is then shrunk and the Canvas hidden while the video plays. Both are restored before the Loading
 * object is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OutroCutscene : MonoBehaviour
{
    public VideoPlayer outro;
    public void StartCutscene()
    {
        GameObject.Find("Gamemode").GetComponent<Gamemode>().CamStopGame = false;
        GetComponent<CameraScript>().enabled=false;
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
        // A 0.01 far clip plane keeps scene objects out of the camera's render while the video
        // plays.
        GetComponent<Camera>().farClipPlane = 0.01f;
        canvas.SetActive(false);
        outro.Play();
        long playerFrameCount = System.Convert.ToInt64(outro.frameCount);
        // Polls each frame until playback reaches the last frame, whose index is frameCount - 1.
        while (outro.frame < playerFrameCount - 1)
        {
            Debug.Log(outro.frame);
            yield return null;
        }
        outro.enabled = false;
        canvas.SetActive(true);
        GetComponent<Camera>().farClipPlane = 1000;
        canvas.transform.Find("Loading").gameObject.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    }
}
