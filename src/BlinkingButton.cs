/*
 * Alternates a RawImage between two colours every blinkRate seconds in a coroutine; Start begins
 * it when blinkOnStart is set, and disabling the component stops it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class BlinkingButton : MonoBehaviour
{
	public bool				blinkOnStart						=	true;
	public Color			blinkColor1;
	public Color			blinkColor2;
	public float			blinkRate							=	0.5f;

	Coroutine				blinkCoroutine;
	RawImage 				buttonImage;

	void Start ()
	{
		buttonImage = GetComponent<RawImage>();

		if (blinkOnStart)
			StartBlinking();
	}

	void OnDisable()
	{
		StopBlinking();
	}

	public void StartBlinking()
	{
		blinkCoroutine = StartCoroutine(DoBlink());
	}

	public void StopBlinking()
	{
		// Resets to blinkColor1 only once a blink has been started; an image that never blinked
		// keeps its colour.
		if (blinkCoroutine != null)
		{
			StopCoroutine(blinkCoroutine);
			buttonImage.color = blinkColor1;
		}
	}

	IEnumerator DoBlink()
	{
		while(true) {
			GetComponent<RawImage>().color = blinkColor1;
			yield return new WaitForSeconds(blinkRate);

			GetComponent<RawImage>().color = blinkColor2;
			yield return new WaitForSeconds(blinkRate);
		}
	}
}
