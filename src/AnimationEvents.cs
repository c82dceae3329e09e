/*
 * Plays the hop sound effect whenever an animation event calls OnHop.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour
{		
    public void OnHop()
    {
		Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.hopSound);
    }
}
