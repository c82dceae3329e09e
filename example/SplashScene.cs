using UnityEngine;

/// <summary>
/// Scene 0, the splash: a camera and the LoadingScene object, whose logo drops in for 2 s before
/// its SceneLoader waits 2 s more and loads scene 1, the game.
/// </summary>
public static class SplashScene
{
	public static void Build()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 1, -10);

		GameObject loading = new GameObject("LoadingScene");
		GameObject logo = new GameObject("Logo");
		logo.transform.SetParent(loading.transform, false);
		loading.AddComponent<LoadingScene>().logo = logo.transform;
		loading.AddComponent<SceneLoader>();
	}
}
