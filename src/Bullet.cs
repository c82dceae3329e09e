/*
 * A bullet moves each frame along its own right axis at speed units per second. When it touches a
 * Player or Enemy whose tag differs from its owner's, it kills the target, spawns a hit effect and
 * destroys itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{
    public GameObject hitParticlePrefab;
	public float speed = 10;
	[HideInInspector]
	public GameObject owner;

	protected void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" || other.tag == "Enemy")
		{
			if(this.owner && !this.owner.tag.Equals(other.tag))
			{
				if(other.tag == "Player")
				{
					var p = other.gameObject.GetComponent<Player>();
					// A powered-up player survives the hit, but the bullet is still used up.
					if (!p.isPoweredUp)
					{
						p.Die();
					}
				}
				else if(other.tag == "Enemy")
				{
					other.gameObject.GetComponent<Enemy>().Die();
				}

				GameObject hitParticle = Instantiate(this.hitParticlePrefab);
				hitParticle.transform.parent = this.transform .parent;
				hitParticle.transform.position = this.transform.position;

				Destroy(this.gameObject);

				// play hit sfx
				Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.pickupCoinSound);
			}
		}
	}

	void Update()
	{	
		this.transform.Translate(this.transform.rotation * Vector3.right * this.speed * Time.deltaTime, Space.World);
	}
}
