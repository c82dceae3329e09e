/*
 * Animates a ball that hops every three seconds with a jump sound until it is opened, either by a
 * click on it or by the "ClickedButtonOpenPokeball" event. Opening plays a fixed timeline of
 * shakes, a slash effect and a scale burst, raises "TouchedPokeball" at the start and
 * "OpenedPokeball" at the end, and then destroys the object.
 */
using UnityEngine;
using DG.Tweening;

public class Pokeball : MonoBehaviour {

	public Transform 		pokeballModel;

	bool 					isOpened							=	false;

	void Start()
	{
		Sequence seq = DOTween.Sequence();
		// -1 loops forever; the loop ends only when OpenPokeball kills the tweens.
		seq.SetLoops (-1);
		seq.AppendInterval (3);
		seq.Append (pokeballModel.DOLocalJump (pokeballModel.localPosition, 100, 1, 0.25f));
		seq.AppendCallback (()=>{
			Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.jumpSound);
		});
	}

	void OnEnable()
	{
		EventManager.StartListening ("ClickedButtonOpenPokeball", OpenPokeball);
	}

	void OnDisable()
	{
		EventManager.StopListening ("ClickedButtonOpenPokeball", OpenPokeball);
	}

	void OnMouseDown()
	{
		if (!isOpened)
		{
			OpenPokeball ();
			isOpened = true;
		}
	}

	public void OpenPokeball()
	{
		// This guard stops a click and the event from both running the opening timeline.
		if (isOpened)
		{
			return;
		}
		isOpened = true;

		// KillAll stops every active DOTween tween, not only this object's idle hop.
		DOTween.KillAll ();

		Sequence seq = DOTween.Sequence ();

		seq.AppendCallback (()=>{
			EventManager.TriggerEvent ("TouchedPokeball");
		});

		seq.AppendInterval (1);

		seq.AppendCallback(()=>{
			Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.punchSound);
		});
		seq.Append (pokeballModel.DOPunchRotation (new Vector3(-10f, 20f, 10f), 0.5f, 10, 1));

		seq.AppendInterval (2);

		seq.AppendCallback(()=>{
			Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.punchSound);
		});
		seq.Append (pokeballModel.DOPunchRotation (new Vector3(10f, -20f, -10f), 0.5f, 10, 1));

		seq.AppendInterval (2);

		seq.AppendCallback (()=>{
			GameObject slashParticle = Instantiate(Singleton<UIManager>.Instance.slashParticlePrefab);
			slashParticle.transform.parent = this.transform;
			slashParticle.transform.localPosition = new Vector3(0, 100, 0);
			slashParticle.transform.localRotation = Quaternion.Euler(0, 0, 0);

			Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.powerUpSound);
		});
		// Join runs this shake together with the slash callback rather than after it.
		seq.Join (pokeballModel.DOPunchRotation (new Vector3(10f, -20f, -10f), 0.5f, 10, 1));

		seq.AppendInterval (2);
		seq.Append (pokeballModel.DOPunchScale (new Vector3(300, 300, 300), 0.1f, 20, 1));

		seq.AppendCallback (()=>{
			EventManager.TriggerEvent ("OpenedPokeball");
		});

		seq.AppendCallback (()=>{
			Destroy(this.gameObject);
		});
	}
}
