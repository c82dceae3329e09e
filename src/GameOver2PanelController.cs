using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
#if UNITY_ANDROID
using UnityEngine.Advertisements;
#endif

public class GameOver2PanelController : MonoBehaviour {

    public Text scoreText,
      bestScoreText,
      mazesText;

    //MIDDLE
    public GameObject dailyRewardButton,
      dailyRewardTimeLeftLabel,
      winPrizeButton,
      watchAdButton,
      rateButton,
      freeGiftButton,
      freeGiftTimeLeftLabel;

    //BOTTOM
    public GameObject optionsButton,
      shareButton,
      polaroid;
    public RawImage polaroidImage;
    public GameObject replayButton,
      leaderboardButton;

    public Transform bottomButtonsGroup;

    bool shouldShowAd = true;


    void Start() {
        Singleton<UIManager>.Instance.ShowCoinStat();

        scoreText.text = ("Score: " + Singleton<GameManager>.Instance.score);
        bestScoreText.text = ("Best: " + Singleton<GameManager>.Instance.bestScore);
        mazesText.text = ("Mazes: " + Singleton<GameManager>.Instance.numMazesFinished);

        ShowMiddleButtons();
        ShowBottomButtons();
    }

    void ShowMiddleButtons() {

        dailyRewardButton.SetActive(false);
        dailyRewardTimeLeftLabel.SetActive(false);
        winPrizeButton.SetActive(false);
        watchAdButton.SetActive(false);
        freeGiftButton.SetActive(false);
        freeGiftTimeLeftLabel.SetActive(false);
        rateButton.SetActive(false);

        bool isShownTimeLeft = PlayerPrefs.GetInt(Constants.PrefKeyIsShownDailyRewardTimeLeft, 1) == 1;
        bool isShownFreeGiftTimeLeft = PlayerPrefs.GetInt(Constants.PrefKeyIsShownFreeGiftTimeLeft, 0) == 1;

        bool isHighScore = Singleton<GameManager>.Instance.isHighScore;

        bool isAvailableDailyReward = Singleton<GameManager>.Instance.GetComponent<DailyRewardManager>().IsDailyRewardAvailable();

        bool isAvailableWinPrize = Singleton<GameManager>.Instance.numCoins >= Singleton<GameManager>.Instance.numCoinsToWinPrize;

        bool isAvailableFreeGift = Singleton<GameManager>.Instance.GetComponent<GiftManager>().IsFreeGiftAvailable();

        bool isAvailableRewardAds = false;
#if UNITY_ANDROID
        isAvailableRewardAds = Advertisement.IsReady("video");
#endif

        bool canAskForRating = Singleton<GameManager>.Instance.allTimeReplayCount > 20 &&
            (isHighScore || Singleton<GameManager>.Instance.score > 300);


        var sequence = DOTween.Sequence();
        sequence.AppendInterval(0.75f);
        var animDuration = 0.25f;

        if (canAskForRating) {
            rateButton.SetActive(true);
            rateButton.GetComponent<BlinkingButton>().StartBlinking();
        } else {
            if (isAvailableDailyReward) {

                dailyRewardButton.SetActive(true);

                if (!isAvailableRewardAds) {
                    dailyRewardButton.GetComponent<BlinkingButton>().StartBlinking();
                }

                sequence.Append(dailyRewardButton.transform.DOScale(0, animDuration).SetEase(Ease.InExpo).From());
                sequence.AppendCallback(delegate () {
                    Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.popSound);
                });

                PlayerPrefs.SetInt(Constants.PrefKeyIsShownDailyRewardTimeLeft, 0);
                PlayerPrefs.Save();

            } else if (isAvailableWinPrize) {

                winPrizeButton.SetActive(true);
                if (!isAvailableRewardAds) {
                    winPrizeButton.GetComponent<BlinkingButton>().StartBlinking();
                }

                sequence.Append(winPrizeButton.transform.DOScale(0, animDuration).SetEase(Ease.InExpo).From());
                sequence.AppendCallback(delegate () {
                    Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.popSound);
                });

            } else {

                if (!isShownTimeLeft) {
                    dailyRewardTimeLeftLabel.SetActive(true);
                    PlayerPrefs.SetInt(Constants.PrefKeyIsShownDailyRewardTimeLeft, 1);
                    PlayerPrefs.Save();
                } else {
                    if (UnityEngine.Random.value < 0.5f) {
                        dailyRewardTimeLeftLabel.SetActive(true);
                    }
                }
            }

            if (isAvailableRewardAds && !isAvailableDailyReward && !isAvailableFreeGift) {
                watchAdButton.SetActive(true);
                watchAdButton.GetComponent<BlinkingButton>().StartBlinking();

                sequence.Append(watchAdButton.transform.DOScale(0, animDuration).SetEase(Ease.InExpo).From());
                sequence.AppendCallback(delegate () {
                    Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.popSound);
                });
            }

            if (isAvailableFreeGift) {
                freeGiftButton.SetActive(true);
                if (!dailyRewardButton.activeSelf && !winPrizeButton.activeSelf && !isAvailableRewardAds) {
                    freeGiftButton.GetComponent<BlinkingButton>().StartBlinking();
                }


                sequence.Append(freeGiftButton.transform.DOScale(0, animDuration).SetEase(Ease.InExpo).From());
                sequence.AppendCallback(delegate () {
                    Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.popSound);
                });

                PlayerPrefs.SetInt(Constants.PrefKeyIsShownFreeGiftTimeLeft, 0);
                PlayerPrefs.Save();

            } else if (!isShownFreeGiftTimeLeft || UnityEngine.Random.value < 0.5f) {

                freeGiftTimeLeftLabel.SetActive(true);
                string timespanLeft = Singleton<GameManager>.Instance.GetComponent<GiftManager>().FreeGiftTimeSpanLeft();
                freeGiftTimeLeftLabel.GetComponentInChildren<Text>().text = string.Format("Next Free Gift in {0}", timespanLeft);

                PlayerPrefs.SetInt(Constants.PrefKeyIsShownFreeGiftTimeLeft, 1);
                PlayerPrefs.Save();
            }
        }
    }

    void ShowBottomButtons() {
        var animDuration = 0.25f;

        bottomButtonsGroup.DOLocalMoveY(-320f, animDuration).SetEase(Ease.InExpo).From().OnComplete(delegate () {
            Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonMoveSound);
        });

        if (System.IO.File.Exists(Singleton<GameManager>.Instance.GetComponent<TakeScreenshot>().savedScreenshotPath)) {
            Texture2D screenShot = MiscUtil.LoadPNG(Singleton<GameManager>.Instance.GetComponent<TakeScreenshot>().savedScreenshotPath);

            polaroidImage.texture = screenShot;

            var sequence = DOTween.Sequence();
            sequence.AppendInterval(animDuration);
            sequence.Append(polaroid.transform.DOLocalMoveY(-320f, animDuration).SetEase(Ease.InOutBack).From());
            sequence.AppendCallback(delegate () {
                polaroid.transform.DOJump(polaroid.transform.position, 4, 3, 0.5f, false).SetDelay(2).SetLoops(-1);
            });
        } else {
            shareButton.GetComponent<Button>().interactable = false;
            polaroid.SetActive(false);
        }
    }

    public void OnButtonDailyReward() {
        Singleton<UIManager>.Instance.HideAll();
        Singleton<UIManager>.Instance.ShowDailyReward();

        shouldShowAd = false;
    }

    public void OnButtonWinPrize() {
        Singleton<UIManager>.Instance.HideAll();
        Singleton<UIManager>.Instance.ShowWinPrize();

        shouldShowAd = false;
    }

    public void OnButtonGift() {
        Singleton<GameManager>.Instance.GetComponent<GiftManager>()
            .RequestFreeGift();

        shouldShowAd = false;
    }

    public void OnButtonWatchAd() {
        watchAdButton.SetActive(false);
        Singleton<GameManager>.Instance.ShowRewardedAd();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonOptions() {
        Singleton<UIManager>.Instance.ShowOptions();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonShare() {

        string img = Singleton<GameManager>.Instance.GetComponent<TakeScreenshot>().savedScreenshotPath;
        string shareText = string.Format("Scored {0} in #loopymazes! My best is {1}!", Singleton<GameManager>.Instance.score, Singleton<GameManager>.Instance.bestScore);
        string bodyUrl = "http://www.studio.example";

        Singleton<GameManager>.Instance.Share(shareText, img, bodyUrl, string.Empty);

        shouldShowAd = false;

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonReplay() {
        if (Singleton<GameManager>.Instance.score > 300 &&
            PlayerPrefs.GetInt(Constants.PrefKeyIsRatedGame, 0) == 0) {
            Singleton<GameManager>.Instance.shouldAskForRating = true;
        }
        Singleton<UIManager>.Instance.ShowLoading();
    }

    public void OnButtonRate() {
        Singleton<GameManager>.Instance.RateGame();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonLeaderboard() {
        Singleton<Prime31.GCManager>.Instance.ShowLeaderBoard();
        shouldShowAd = false;
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

}
