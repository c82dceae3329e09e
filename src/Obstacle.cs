/*
 * Makes a prop react to hits: when touched by a player, enemy, missile or another obstacle, it is
 * flung upward with a random spin, plays a hit sound and is destroyed one second later. Its first
 * contact with the ground plays the same sound once.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour {
    bool isHitGround = false;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" ||
            other.tag == "Enemy" ||
            other.tag == "Missile" ||
            other.tag == "Obstacle")
        {
            StartCoroutine(KickedUpAndDestroy());
        }
    }

    void OnCollisionEnter(Collision myCollision)
    {
        if (myCollision.gameObject.tag == "Ground"
            && !isHitGround)
        {
            HitGround();
        }
    }

    protected IEnumerator KickedUpAndDestroy()
    {
        float duration = 1.0f;
        // Each axis is random: sideways speed between -3 and 3, upward speed between 6 and 12.
        GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-3f, 3f), Random.Range(6f, 12f), Random.Range(-3f, 3f));
        
        GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f), Random.Range(-10f, 10f)), ForceMode.Impulse);
        Singleton<SoundManager>.Instance.PlayClipAtPosition(Singleton<SoundManager>.Instance.obstacleHitSound, this.transform.position, 20f, 100f);

        yield return new WaitForSeconds(duration);

        Destroy(this.gameObject);
    }

    void HitGround()
    {
        isHitGround = true;
        Singleton<SoundManager>.Instance.PlayClipAtPosition(Singleton<SoundManager>.Instance.obstacleHitSound, transform.position, 20f, 100f);
    }
}
