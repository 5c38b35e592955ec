/*
 * Cycles a Light2D's color around the hue wheel with no end. Start sets pure red, then six
 * coroutines chain into one another, each ramping a single channel by 0.025 every 0.1 s. The order
 * is green up, red down, blue up, green down, red up, blue down, and back to green up. Each step
 * rereads the light's color, so the other channels keep their values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class LightColorChanger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Color color = GetComponent<Light2D>().color;
        color.r = 1f;
        color.g = 0f;
        color.b = 0f;
        GetComponent<Light2D>().color = color;
        StartCoroutine(AddGreen());
    }

    IEnumerator AddGreen()
    {
        // About 40 steps of 0.1 s, so each ramp lasts roughly 4 s and a full cycle roughly 24 s.
        for (float ft = 0f; ft < 1f; ft += 0.025f) {
            Color color = GetComponent<Light2D>().color;
            color.g = ft;
            GetComponent<Light2D>().color = color;
            yield return new WaitForSeconds (.1f);
        }
        // The next ramp is started only after this loop ends, so one ramp runs at a time.
        StartCoroutine(RemoveRed());
    }
    IEnumerator RemoveRed()
    {
        for (float ft = 1f; ft > 0; ft -= 0.025f) {
            Color color = GetComponent<Light2D>().color;
            color.r = ft;
            GetComponent<Light2D>().color = color;
            yield return new WaitForSeconds (.1f);
        }
        StartCoroutine(AddBlue());
    }
    IEnumerator AddBlue()
    {
        for (float ft = 0f; ft < 1f; ft += 0.025f) {
            Color color = GetComponent<Light2D>().color;
            color.b = ft;
            GetComponent<Light2D>().color = color;
            yield return new WaitForSeconds (.1f);
        }
        StartCoroutine(RemoveGreen());
    }
    IEnumerator RemoveGreen()
    {
        for (float ft = 1f; ft > 0; ft -= 0.025f) {
            Color color = GetComponent<Light2D>().color;
            color.g = ft;
            GetComponent<Light2D>().color = color;
            yield return new WaitForSeconds (.1f);
        }
        StartCoroutine(AddRed());
    }
    IEnumerator AddRed()
    {
        for (float ft = 0f; ft < 1f; ft += 0.025f) {
            Color color = GetComponent<Light2D>().color;
            color.r = ft;
            GetComponent<Light2D>().color = color;
            yield return new WaitForSeconds (.1f);
        }
        StartCoroutine(RemoveBlue());
    }
    IEnumerator RemoveBlue()
    {
        for (float ft = 1f; ft > 0; ft -= 0.025f) {
            Color color = GetComponent<Light2D>().color;
            color.b = ft;
            GetComponent<Light2D>().color = color;
            yield return new WaitForSeconds (.1f);
        }
        // Closes the cycle back to green, with no stop condition.
        StartCoroutine(AddGreen());
    }
}
