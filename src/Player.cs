/*
 * Extends Character with deadly contacts, a timed power-up and random voice clips. Touching an
 * enemy, missile, bomb or obstacle kills the player unless powered up, and while powered up a
 * touched enemy dies instead. Death deletes the saved screenshots folder, takes a new game-over
 * screenshot a quarter second later and raises "PlayerDead" after one second; Revive puts the
 * player back where it died with a short power-up.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.IO;

public class Player : Character
{
	public string			playerName;
	public string			playerId;
	public AudioClip[]		speakSounds;
	public float			speakWaitMin							= 	1;
	public float			speakWaitMax							= 	5;
	public bool				defaultUnlocked							= false;

	[HideInInspector]
	public bool 			isPoweredUp 							= 	false;
	[HideInInspector]
	public bool 			isRevivedOnce							= false;

	Coroutine 				powerUpCoroutine						=	null;
	bool 					canSpeak								=	false;
	float 					nextSpeakTime							=	0;

    public override void ShowUpAtCell(Vector2 cellPos, float cellSize)
    {
        isRevivedOnce = false;
        // Clears any power-up left over, so the player starts at normal size and speed.
        StopPowerUp();
        base.ShowUpAtCell(cellPos, cellSize);
    }

	protected override void OnTriggerEnter (Collider other)
	{
        if (other.tag == "Enemy")
        {
            if (!isPoweredUp &&
                this.state != State.DEAD)
                Die ();
            else
            {
                if (isPoweredUp)
                {
                    Enemy enemy = other.gameObject.GetComponent<Enemy>();
                    enemy.Die();
                }
            }
        }
        else if (other.tag == "Missile" || 
                 other.tag == "Bomb" || 
                 other.tag == "Obstacle")
        {
            if (!isPoweredUp)
                Die();
        }
        else
        {
            base.OnTriggerEnter(other);
        }
        
	}

	public override void Die ()
	{
		// Returns early so repeated hits while dead neither replay the effects nor start a second
		// game-over timer.
		if (state == State.DEAD)
			return;
        
		base.Die ();

		GetComponentInChildren<Animator>().SetTrigger("Die");
        GameObject.FindWithTag("MainCamera").GetComponent<CameraShake>().Shake();

        if (Directory.Exists(Application.persistentDataPath + "/Screenshots"))
        {
            Directory.Delete(Application.persistentDataPath + "/Screenshots", true); // REMOVE SCREENSHOT
        }

        Sequence seq = DOTween.Sequence();
        seq.PrependInterval(0.25f);
        seq.AppendCallback(()=>{
            GameManager.Instance.GetComponent<TakeScreenshot>().TakeGameOverScreenshot();
        });

        Singleton<SoundManager>.Instance.PlayClipAtPosition(Singleton<SoundManager>.Instance.characterDieSound, this.transform.position, 20f, 100f);
		StartCoroutine(WaitToShowGameOver (1.0f));

        StopSpeaking();
	}

	public void StartPowerUp(float duration)
	{
		// Stopping first makes a new pickup restart the full duration instead of running two
		// coroutines that reset speed and scale at different times.
		StopPowerUp();
		powerUpCoroutine = StartCoroutine (PowerUp (duration));
	}

    public void StopPowerUp()
    {
        if (powerUpCoroutine != null)
        {
            StopCoroutine(powerUpCoroutine);

            // reset states
            transform.localScale = new Vector3(1f, 1f, 1f);
            // 6 is the normal speed and 8 the powered-up speed set in PowerUp.
            speed = 6f;
            isPoweredUp = false;
            GetComponent<Blink>().StopBlinking();
        }
    }

	IEnumerator PowerUp (float duration)
	{
		isPoweredUp = true;
        speed = 8f;
		transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
        GetComponent<Blink>().StartBlinking();

		yield return new WaitForSeconds (duration);

		transform.localScale = new Vector3 (1f, 1f, 1f);
        speed = 6f;
		isPoweredUp = false;
        GetComponent<Blink>().StopBlinking();
	}

	public void Revive()
	{
		Renderer renderer = GetComponentInChildren<MeshRenderer>();
		renderer.enabled = true;
		GetComponent<BoxCollider>().enabled = true;

		Stop ();
		// deadPosition is held by Character; the player reappears where it died.
		this.transform.position = deadPosition;
        this.transform.rotation = Quaternion.identity;

		StartPowerUp (2f);     // for skip feature
		isRevivedOnce = true;

        StartSpeaking();
	}

	protected IEnumerator WaitToShowGameOver (float duration)
	{
		yield return new WaitForSeconds (duration);

		EventManager.TriggerEvent ("PlayerDead");
	}

	public void StartSpeaking()
	{
		// Speaking is enabled only when clips exist, which keeps Update from indexing an empty
		// array.
		if (speakSounds.Length > 0)
			canSpeak = true;
	}

	public void StopSpeaking()
	{
		canSpeak = false;
	}

	void Update()
	{
		if (canSpeak && Time.time > nextSpeakTime)
		{
			// With the defaults 1 and 5, the next clip plays between 1 and 5 seconds later.
			nextSpeakTime = Time.time + Random.Range(speakWaitMin, speakWaitMax);
			AudioClip clip = speakSounds[Random.Range(0, speakSounds.Length)];
			Singleton<SoundManager>.Instance.PlaySfx(clip);
		}
	}
}
