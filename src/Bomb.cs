/*
 * A bomb blows up when a Player, Enemy or Missile enters its trigger. It spawns the explosion
 * prefab at its position under the same parent, plays the boom sound and destroys itself.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public GameObject explosionPrefab;

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" || other.tag == "Enemy" || other.tag == "Missile")
		{
			this.Explode();
		}
	}

	public void Explode()
	{
		if(this.explosionPrefab)
		{
            GameObject explosion = Instantiate (this.explosionPrefab);			
			explosion.transform.parent = this.transform .parent;
			explosion.transform.position = this.transform.position;
		}

		// play boom sfx
		Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.boomSound);

		Destroy(this.gameObject);
	}
}
