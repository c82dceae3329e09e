using UnityEngine;

/// <summary>
/// Base of the scene's managers: Instance is the one T in the scene, looked up once and cached.
/// A destroyed instance compares equal to null, so it is looked up again, and Instance is null
/// when the scene holds no live T.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Object.FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
