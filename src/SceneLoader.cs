/*
 * Loads a scene by build index after a fixed two-second wait, running the load asynchronously and
 * yielding each frame until it completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
	public void SwitchToScene(int sceneId)
	{
		StartCoroutine(LoadNewScene(sceneId));
	}

	IEnumerator LoadNewScene(int sceneId)
	{
		yield return new WaitForSeconds (2);

		AsyncOperation async = SceneManager.LoadSceneAsync(sceneId);
		while (!async.isDone) {
			yield return null;
		}
	}
}
