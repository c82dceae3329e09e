/*
 * Shows a full-screen promotion for another app that slides in when the panel starts. Tapping the
 * image opens its store page, and tapping or closing both count in saved counters before asking
 * the UI manager to close the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HouseAdPanelController : MonoBehaviour {

  public Transform bkgPanel;
  public RawImage appImage;

  public Texture appImageTexture;
  public string androidAppId, iOSAppId;

  private void Start() {

    appImage.texture = appImageTexture;

    // From() makes this an entrance tween: the panel starts at local y 640 and eases back to its
    // laid-out position, and only then plays the move sound.
    bkgPanel.DOLocalMoveY(640, 0.5f).SetEase(Ease.OutBack).From().OnComplete(delegate () {
      Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonMoveSound);
    });
  }

  public void OnTapImage() {

    string url = string.Format("https://play.google.com/store/apps/details?{0}", androidAppId);
    Application.OpenURL(url);

    // Store opens are counted separately from closes.
    int numOpenStore = PlayerPrefs.GetInt(Constants.PrefKeyNumOpenStoreHouseAd, 0);
    PlayerPrefs.SetInt(Constants.PrefKeyNumOpenStoreHouseAd, numOpenStore + 1);
    PlayerPrefs.Save();


    // A tap therefore also raises the close counter, so that counter covers every dismissal.
    OnButtonClose();

  }

  public void OnButtonClose() {

    int numCloseAd = PlayerPrefs.GetInt(Constants.PrefKeyNumCloseHouseAd, 0);
    PlayerPrefs.SetInt(Constants.PrefKeyNumCloseHouseAd, numCloseAd + 1);
    PlayerPrefs.Save();

    Singleton<UIManager>.Instance.CloseHouseAd();
  }

}
