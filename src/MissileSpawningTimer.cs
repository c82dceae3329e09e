/*
 * While the game is started and unpaused, every spawningRate seconds this raises the
 * "SpawnMissile" event with a 90% chance.
 */
using UnityEngine;

public class MissileSpawningTimer : MonoBehaviour
{
	private float nextActionTime;

	public float spawningRate = 1f;

	void Update ()
	{
		if (Singleton<GameManager>.Instance.isStarted && !Singleton<GameManager>.Instance.isPaused && Time.time > nextActionTime) {
			nextActionTime = Time.time + spawningRate;

			float percentSpawn = 0.9f;
			if (Random.Range(0.0f, 1.0f) < percentSpawn)
			{
				EventManager.TriggerEvent("SpawnMissile");
			}
		}
	}
}
