using UnityEngine;

//Sound Manager is a singleton that handle all types of sfx, background music and spawning sound from position in the game
public class SoundManager : Singleton<SoundManager> {
	// in game components
	public AudioSource efxSource; // sfx source
	public AudioSource musicSource; // music source
	public AudioClip summerMusic;
	public AudioClip winterMusic;
	public AudioClip autumnMusic;
	public AudioClip quantumMusic;
	public AudioClip rainMusic;
	// in game sound
	public AudioClip pickupDotSound;
	public AudioClip pickupCoinSound; // coin collected sound
	public AudioClip pickupFruitSound;
	public AudioClip[] showUpSounds; // random show up sound of a character
	public AudioClip powerUpSound; // power up sound
	public AudioClip characterDieSound; // player or enemy die sound

	//in game intro sound
	public AudioClip introSound;

	//ingame uhoh
	public AudioClip uhohSound;

	// in game count resume sound
	public AudioClip countSound;

	// button sound
	public AudioClip buttonClickSound;
	public AudioClip buttonMoveSound;

	// unlock sfx
	public AudioClip unlockSound;

	// jump sfx
	public AudioClip jumpSound;

	// boom sfx
	public AudioClip boomSound;

	// shake sfx
	public AudioClip shakeSound;

	// pop up sfx
	public AudioClip popSound;

    // drag box
    public AudioClip dragBoxSound;

    // hop
    public AudioClip hopSound;

    // hit box
    public AudioClip punchSound;

    public AudioClip obstacleDropSound;

    public AudioClip obstacleHitSound;

    //firework
    public AudioClip fireworksSound;

    protected SoundManager()
    {
    }

    //play a sfx once
    public void PlaySfx(AudioClip clip)
    {
        // don't use sfx if it's not enabled
        if (PlayerPrefs.GetInt(Constants.PrefKeySound, 1) == 0) return;

        efxSource.PlayOneShot(clip);
    }

    //play a sfx once
    public void PlayRandomizeSfx(params AudioClip[] clips)
    {
        // don't use sfx if it's not enabled
        if (PlayerPrefs.GetInt(Constants.PrefKeySound, 1) == 0) return;

        // generate random index to play sfx
        int randomIndex = Random.Range(0, clips.Length);
        // Random.Range with int bounds excludes the upper bound, so every index is valid; an empty
        // array would fail here.
        efxSource.PlayOneShot(clips[randomIndex]);
    }

    //play the background music
    public void PlayBackgroundMusic(AudioClip clip)
    {
        // set music clip
        musicSource.clip = clip;

        // The clip is assigned before the music setting is checked, so ResumeBackgroundMusic can
        // start it later once music is switched back on.
        if (PlayerPrefs.GetInt(Constants.PrefKeyMusic, 1) == 0) return;

        // loop and play background music
        musicSource.loop = true;
        musicSource.Play();
    }

    /// <summary>
    /// Only plays when a clip was set earlier and music is enabled, so it is a no-op before the
    /// first PlayBackgroundMusic.
    /// </summary>
    public void ResumeBackgroundMusic()
    {
        musicSource.loop = true;

        // same / continue with other music  
        if (musicSource.clip != null && PlayerPrefs.GetInt(Constants.PrefKeyMusic, 1) == 1)
        {
            musicSource.Play();
        }
    }

    public void StopBackgroundMusic()
    {
        // stop the music
        if (musicSource.isPlaying) musicSource.Stop();
    }

    // play a sound on in the game position
    public void PlayClipAtPosition(AudioClip clip, Vector3 pos, float minHearingDistance, float maxHearingDistance)
    {
        // don't use sfx if it's not enabled
        if (PlayerPrefs.GetInt(Constants.PrefKeySound, 1) == 0) return;

        // calculate the distance from the player and the sound position
        var distance = Vector3.Distance(Camera.main.GetComponent<SmoothFollow>().GetTarget().transform.position, pos);
        // Clamping keeps the volume between 0 and 1; e.g. min 2, max 12, distance 7 gives
        // (12-7)/(12-2) = 0.5, and anything nearer than 2 plays at full volume.
        if (distance < minHearingDistance) distance = minHearingDistance;
        else if (distance > maxHearingDistance) distance = maxHearingDistance;

        // calculate ratio of the distance
        var volRolloff = (maxHearingDistance - distance) / (maxHearingDistance - minHearingDistance);

        // Requires maxHearingDistance greater than minHearingDistance, otherwise the ratio divides
        // by zero.
        AudioSource.PlayClipAtPoint(clip, pos, volRolloff);
    }
}
