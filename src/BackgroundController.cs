/*
 * Sets the camera's clear colour for each season and theme, and adds a star-field effect for the
 * quantum theme. Each public method first destroys this object's children, which removes anything
 * an earlier call added, and then writes the colour to the Camera on this same GameObject.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
	public GameObject starFieldParticlePrefab;

	void ClearOldBkg()
	{
		MiscUtil.DestroyChildren(this.transform);
	}

	public void SetBackgroundSkyColorsForForestSummer()
	{
		ClearOldBkg();
		Color[] colors = new Color[]{ SkyColors.SkyColorBlue, SkyColors.SkyColorPurple, SkyColors.SkyColorDarkYellow };
		// Random.Range with integer arguments excludes the upper bound, so the index here is 0, 1
		// or 2 and never runs past the array; with the one-colour arrays in the season methods it
		// is always 0.
		Color bkgColor = colors[Random.Range(0, colors.Length)];
		this.GetComponent<Camera>().backgroundColor = bkgColor;
	}

	public void SetBackgroundSkyColorsForSummer()
	{
		ClearOldBkg();
		Color[] colors = new Color[]{ SkyColors.SkyColorDarkBlue };
		Color bkgColor = colors[Random.Range(0, colors.Length)];
		this.GetComponent<Camera>().backgroundColor = bkgColor;
	}

	public void SetBackgroundSkyColorsForForestAutumn()
	{
		ClearOldBkg();
		Color[] colors = new Color[]{ SkyColors.SkyColorBlue, SkyColors.SkyColorPurple, SkyColors.SkyColorBlue2 };
		Color bkgColor = colors[Random.Range(0, colors.Length)];
		this.GetComponent<Camera>().backgroundColor = bkgColor;
	}

	public void SetBackgroundSkyColorsForAutumn()
	{
		ClearOldBkg();
		Color[] colors = new Color[]{ SkyColors.SkyColorDarkBlue };
		Color bkgColor = colors[Random.Range(0, colors.Length)];
		this.GetComponent<Camera>().backgroundColor = bkgColor;
	}

	public void SetBackgroundSkyColorsForForestWinter()
	{
		ClearOldBkg();
		Color[] colors = new Color[]{ SkyColors.SkyColorBlue2, SkyColors.SkyColorPurple, SkyColors.SkyColorDarkYellow };
		Color bkgColor = colors[Random.Range(0, colors.Length)];
		this.GetComponent<Camera>().backgroundColor = bkgColor;
	}

	public void SetBackgroundSkyColorsForWinter()
	{
		ClearOldBkg();
		Color[] colors = new Color[]{ SkyColors.SkyColorDarkBlue };
		Color bkgColor = colors[Random.Range(0, colors.Length)];
		this.GetComponent<Camera>().backgroundColor = bkgColor;
	}

	public void SetBackgroundSkyWithStarsForQuantum()
	{
		ClearOldBkg();
		this.GetComponent<Camera>().backgroundColor = SkyColors.SkyColorDarkBlue;

		// The star field is parented to the camera and given a zero offset, identity rotation and
		// unit scale, so it sits at the camera's origin whatever the prefab's own transform.
		GameObject obj = Instantiate(starFieldParticlePrefab);
		obj.transform.SetParent(this.transform);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
	}
}
