/*
 * Slides the rating panel up into place when it starts, plays a sound when it lands, and labels
 * the OK button with the coin reward. OK records that the game was rated and grants the coins.
 * Later only closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RatePanelController : MonoBehaviour
{
    public Transform bkgPanel;
    public int numRewardedCoins;
    public Text okButtonText;

    // Use this for initialization
    void Start()
    {
        // From() makes -320 the starting local Y, so the panel animates from there to its placed
        // position.
        bkgPanel.DOLocalMoveY(-320f, 0.5f)
                .SetEase(Ease.OutBack)
                .From()
                .OnComplete(() => {
                    Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonMoveSound);
                });

        okButtonText.text = $"OK! +{numRewardedCoins}";
    }

    public void OnButtonOk()
    {
        PlayerPrefs.SetInt(Constants.PrefKeyIsRatedGame, 1);
        // Saving immediately writes the rated flag out instead of leaving it until the application
        // quits.
        PlayerPrefs.Save();
        // OnButtonClose plays the click sound.
        OnButtonClose();
        Singleton<GameManager>.Instance.RateGame();
        Singleton<UIManager>.Instance.BurstCoins(numRewardedCoins);
    }

    public void OnButtonLater()
    {
        OnButtonClose();
    }

    public void OnButtonClose()
    {
        Singleton<UIManager>.Instance.CloseRate();
        // OK and Later both route through here, so either answer clears shouldAskForRating.
        Singleton<GameManager>.Instance.shouldAskForRating = false;
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }
}
