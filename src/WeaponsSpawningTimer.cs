/*
 * While a game is started and not paused, a 90 percent roll fires the SpawnWeapon event every
 * spawningRate seconds. nextActionTime starts at 0, so the first check passes right away.
 */
using UnityEngine;


public class WeaponsSpawningTimer : MonoBehaviour
{
    private float nextActionTime;
    public float spawningRate = 6f;

    void Update()
    {
        if (Singleton<GameManager>.Instance.isStarted && !Singleton<GameManager>.Instance.isPaused)
        {
            if (Time.time > nextActionTime)
            {
                nextActionTime = Time.time + spawningRate;

                var randomValue = Random.Range(0f, 1f);
                var chance = 0.9f;
                if (randomValue < chance)
                {
                    EventManager.TriggerEvent("SpawnWeapon");
                }
            }
        }
    }
}
