/*
 * Alternates a renderer's material colour between color1 and color2 until StopBlinking ends the
 * loop and resets the colour to white.
 */
using System.Collections;
using UnityEngine;

public class Blink : MonoBehaviour
{
    public Renderer renderer2;
    public float rate = .1f;
    public Color color1, color2;
    Coroutine blinkCoroutine;

    public void StartBlinking()
    {
        blinkCoroutine = StartCoroutine(DoBlink());
    }

    public void StopBlinking()
    {
        StopCoroutine(blinkCoroutine);
        renderer2.material.color = Color.white;
    }

    IEnumerator DoBlink()
    {
        while (true)
        {
            renderer2.material.color = color1;
            // Each colour holds for rate seconds, so one full cycle at the default 0.1 takes 0.2
            // seconds.
            yield return new WaitForSeconds(rate);
            renderer2.material.color = color2;
            yield return new WaitForSeconds(rate);
        }
    }
}
