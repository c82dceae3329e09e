/*
 * Offers a revive after the first game over while a countdown runs. CountDown ticks once per
 * second through InvokeRepeating and calls GameOver2 when it reaches zero. Paying coins or
 * finishing a rewarded ad stops the countdown and calls ReviveGame. A skipped or failed ad
 * restarts the ticking from the current count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;

public class GameOver1PanelController : MonoBehaviour
{
    public Text countDownText;
    public GameObject useCoinsButton;
    public Text useCoinsButtonText;
    public GameObject watchAdButton;

    public int numCountDown = 9;
    private int numCoinsToRevive;

    void Start()
    {
        Singleton<UIManager>.Instance.ShowCoinStat();

        countDownText.text = "" + numCountDown;

        int minimumRevivePrice = 3;
        // The price is score/25 using integer division, with a floor of 3; for example, score 200
        // costs 8 and score 60 gives 2, which is raised to 3.
        numCoinsToRevive =  Singleton<GameManager>.Instance.score/25;
        numCoinsToRevive = numCoinsToRevive > minimumRevivePrice ? numCoinsToRevive : minimumRevivePrice; 

        useCoinsButtonText.text = string.Format("Yes, Use {0} coins", numCoinsToRevive);

        // The first tick comes after 1 s, then one every second; CountDown is found by its string
        // name.
        InvokeRepeating("CountDown", 1, 1);

        // Animate appearance of buttons
        useCoinsButton.transform.DOMoveX(-640 * Screen.width / Screen.height / 2, 1).SetEase(Ease.InOutElastic).From();
        // From() tweens each button from a horizontal offset back to its current position. The
        // offset is computed in integers; for 1920x1080 it is 640*1920/1080/2 = 568.
        watchAdButton.transform.DOMoveX(640 * Screen.width / Screen.height / 2, 1).SetEase(Ease.InOutBack).From();
    }
	
    public void OnButtonUseCoinsToContinue()
    {
        int numCoins = Singleton<GameManager>.Instance.numCoins;

        // With too few coins the countdown keeps running; the coin counter only punches and the
        // uh-oh sound plays.
        if (numCoins >= numCoinsToRevive)
        {
            CancelInvoke("CountDown");

            Singleton<GameManager>.Instance.numCoins -= numCoinsToRevive;
            Singleton<UIManager>.Instance.UpdateCoinScore();

            Singleton<GameManager>.Instance.ReviveGame();
        }
        else
        {
            // Resetting the scale first keeps repeated punches from building on a half-finished
            // one.
            Singleton<UIManager>.Instance.numCoinsText.transform.localScale = Vector3.one; 
            Singleton<UIManager>.Instance.numCoinsText.transform.DOPunchScale(new Vector3(2f, 2f, 2f), 0.5f, 10, 1f);

            Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.uhohSound);
        }
    }

    public void OnButtonWatchAdToContinue()
    {
        ShowRewardedAd();

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    void CountDown()
    {
        numCountDown = numCountDown - 1;
        countDownText.text = "" + numCountDown;

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.countSound);

        // Ticking stops before GameOver2 so the panel does not keep calling it.
        if (numCountDown <= 0)
        {
            CancelInvoke("CountDown");
            Singleton<GameManager>.Instance.GameOver2();
        }
    }

    public void ShowRewardedAd()
    {
        // If no ad is ready or the player is premium, nothing happens and the countdown continues.
        if (Advertisement.IsReady("rewardedVideo") && PlayerPrefs.GetInt (Constants.PrefKeyIsPremium, 0) == 0) 
        {
            // The countdown stops before the ad; a skipped or failed ad starts it again.
            CancelInvoke("CountDown");
            var options = new ShowOptions { resultCallback = HandleRewardedAdShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleRewardedAdShowResult (ShowResult result) 
    {
        switch (result) 
        {
        case ShowResult.Finished:
            Debug.Log ("Video completed. Offer a reward to the player.");
            Singleton<GameManager>.Instance.ReviveGame();
            break;
        case ShowResult.Skipped:
            Debug.LogWarning ("Video was skipped.");
            // numCountDown is not reset, so the restarted countdown continues from where it
            // stopped.
            InvokeRepeating("CountDown", 1, 1);
            break;
        case ShowResult.Failed:
            Debug.LogError ("Video failed to show.");
            InvokeRepeating("CountDown", 1, 1);
            break; 
        }
    }
}
