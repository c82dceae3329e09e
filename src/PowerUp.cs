/*
 * Blinks from Start; when the player enters its trigger, it plays a sound, gives that player a
 * power-up lasting duration seconds and destroys itself.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

    public float duration = 5f;

	void Start () {
        GetComponent<Blink>().StartBlinking();
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.powerUpSound);

            Player p = other.GetComponent<Player>();
            p.StartPowerUp(duration);

            Destroy(this.gameObject);
        }
    }
}
