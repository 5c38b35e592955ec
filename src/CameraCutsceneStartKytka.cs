/*
 * Runs a camera cutscene and a separate fade. StartCutscene turns off the CameraScript follow,
 * enables the Animator on Kytka and lets Update move the camera toward target at speed units per
 * second; within 0.5 units Textik is shown. Papa fades the Canvas Fader image to opaque, invokes
 * EventBeforeSvetlo and then fades it back to transparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class CameraCutsceneStartKytka : MonoBehaviour
{
    public GameObject Kytka;
    public Transform target;
    public float speed;
    public bool StartMoving = false;
    public VideoPlayer intro;
    public UnityEvent EventBeforeSvetlo;
    public GameObject Textik;

    public void StartCutscene()
    {
        GetComponent<CameraScript>().enabled = false;
        StartMoving = true;
        Kytka.GetComponent<Animator>().enabled = true;
    }

    void Update()
    {
        if (StartMoving)
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target.position, step);
            
            // StartMoving is cleared before Textik is shown, so this branch runs once per
            // StartCutscene call.
            if(Vector3.Distance(transform.position, target.position) < 0.5) {
	      StartMoving = false;
	      DovolteMiAbychNaVasMrknul();
	}

        }

        
        
        
    }

    void DovolteMiAbychNaVasMrknul()
    {
	Textik.SetActive(true);
    }

    public void Papa()
    {
        StartCoroutine(Fade());
    }

IEnumerator Fade()
    {
        GameObject canvas = GameObject.Find("Canvas");
        GameObject fader = canvas.transform.Find("Fader").gameObject;
        Color colorvar = fader.GetComponent<Image>().color;
        // Alpha rises by 0.01 with a 0.01 s wait per step, so each half of the fade takes roughly
        // 100 steps and at least about a second.
        for (float ft = 0f; ft < 1f; ft += 0.01f) {
            colorvar = fader.GetComponent<Image>().color;
            colorvar.a = ft;
            fader.GetComponent<Image>().color = colorvar;
            yield return new WaitForSeconds(.01f);
        }
        // Invoked between the two ramps, while the fader sits near full opacity.
        EventBeforeSvetlo.Invoke();
        for (float ft = 1f; ft > 0; ft -= 0.01f) {
            colorvar = fader.GetComponent<Image>().color;
            colorvar.a = ft;
            fader.GetComponent<Image>().color = colorvar;
            yield return new WaitForSeconds(.01f);
        }
    }
}
