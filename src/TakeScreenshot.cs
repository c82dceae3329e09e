using System.IO;
using UnityEngine;

/// <summary>
/// Captures the screen into Application.persistentDataPath + "/Screenshots" and remembers the
/// file in savedScreenshotPath, which the game-over polaroid loads and the share sends.
/// </summary>
public class TakeScreenshot : MonoBehaviour
{
	[HideInInspector]
	public string savedScreenshotPath = string.Empty;

	public void TakeGameOverScreenshot()
	{
		Capture("GameOver");
	}

	public void TakeCharacterScreenshot(string characterName)
	{
		Capture("Character_" + characterName);
	}

	void Capture(string fileName)
	{
		// The folder is deleted before each capture to save space, so it is made again here.
		string folder = Application.persistentDataPath + "/Screenshots";
		if (!Directory.Exists(folder))
		{
			Directory.CreateDirectory(folder);
		}

		// Characters that a file name cannot hold become underscores.
		fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
		savedScreenshotPath = folder + "/" + fileName + ".png";
		ScreenCapture.CaptureScreenshot(savedScreenshotPath);
	}
}
