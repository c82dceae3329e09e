/*
 * Plays the logo run-in, pause and run-out, then fades the panel out. While it fades, it fires the
 * "NewGame" event, closes the loading panel and may show an interstitial ad.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingPanel : MonoBehaviour {

  public Transform logo;

  // Use this for initialization
  void Start() {
    var sequence = DOTween.Sequence();

    logo.localPosition = new Vector3(-1000, 0, -600);
    var logoRunDuration = 0.5f;
    // This tween runs outside the sequence, so the interval below of the same length is what keeps
    // later steps waiting for it.
    logo.DOLocalMoveX(0, logoRunDuration, false).SetEase(Ease.InBack);
    sequence.AppendInterval(logoRunDuration);
    Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonMoveSound);

    var waitDuration = 1f;
    sequence.AppendInterval(waitDuration);

    sequence.AppendCallback(delegate () {
      logo.DOLocalMoveX(1000f, logoRunDuration).SetEase(Ease.OutBack);
      Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonMoveSound);
    });
    sequence.AppendInterval(logoRunDuration);

    var fadeDuration = 1f;
    // The fade starts and "NewGame" fires at once, so the new game sets up behind the fading
    // panel.
    sequence.AppendCallback(delegate () {
      GetComponent<CanvasGroup>().DOFade(0, fadeDuration).SetEase(Ease.OutBack);
    });
    sequence.AppendCallback(delegate () {
      EventManager.TriggerEvent("NewGame");
    });
    sequence.AppendInterval(fadeDuration);

    sequence.AppendCallback(delegate () {

      Singleton<UIManager>.Instance.CloseLoading();

      // Needs more than five replays overall, then shows on every Nth session replay. For example,
      // with N = 3, session counts 3 and 6 show an ad and 4 does not.
      if (Singleton<GameManager>.Instance.allTimeReplayCount > 5 &&
        Singleton<GameManager>.Instance.sessionReplayCount % Singleton<GameManager>.Instance.numGameOverToShowInterstitialAd == 0) {
        Singleton<GameManager>.Instance.ShowInterstitialAd();
      }
    });
  }

}
