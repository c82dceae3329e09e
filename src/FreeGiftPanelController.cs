/*
 * Runs the free gift panel through named events: the open button raises "ClickedButtonGiftBox",
 * and listeners react to "TouchedGiftBox" and "OpenedGiftBox". The listeners are registered in
 * OnEnable and removed in OnDisable. Opening the gift consumes it, bursts and shows the coins, and
 * shows the time until the next gift. Closing returns to the second game-over panel and may flag a
 * rating request.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FreeGiftPanelController : MonoBehaviour
{
    public GameObject numCoinsRewardedContainer;
    public GameObject openGiftButton;
    public GameObject continueButton;
    public GameObject timeLeftText;

	void Start()
    {
        Singleton<UIManager>.Instance.ShowCoinStat();

        numCoinsRewardedContainer.SetActive(false);
        openGiftButton.SetActive(true);
        continueButton.SetActive(false);
        timeLeftText.SetActive(false);
	}

    void OnEnable()
    {
        EventManager.StartListening("TouchedGiftBox", OnTouchedGiftBox);
        EventManager.StartListening("OpenedGiftBox", OnOpenedGiftBox);
    }

    void OnDisable()
    {
        EventManager.StopListening("TouchedGiftBox", OnTouchedGiftBox);
        EventManager.StopListening("OpenedGiftBox", OnOpenedGiftBox);
    }

    void OnTouchedGiftBox()
    {
        openGiftButton.SetActive(false);
    }

    void OnOpenedGiftBox(int numRewardedCoins)
    {
        // The gift is consumed before FreeGiftTimeSpanLeft is read below, so the shown time
        // reflects the state after consuming.
        Singleton<GameManager>.Instance.GetComponent<GiftManager>().ConsumeFreeGift();

        GameObject fireCrackerParticleObject = Instantiate(Singleton<UIManager>.Instance.fireCrackerParticlePrefab);
        fireCrackerParticleObject.transform.parent = transform;

        Singleton<UIManager>.Instance.BurstCoins(numRewardedCoins);

        numCoinsRewardedContainer.SetActive(true);
        numCoinsRewardedContainer.GetComponentInChildren<Text>().text = string.Format("{0}", numRewardedCoins);

        numCoinsRewardedContainer.transform.DOPunchScale(new Vector3(2f, 2f, 2f), 0.5f, 30, 1f);
        // After the 0.5 s punch, the container pulses between its scale and 1.2 forever, since -1
        // loops never end.
        numCoinsRewardedContainer.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1.0f).SetDelay(0.5f).SetLoops(-1, LoopType.Yoyo);

        continueButton.SetActive(true);

        timeLeftText.SetActive(true);
        timeLeftText.GetComponent<Text>().text = string.Format("Next Free Gift in {0}", Singleton<GameManager>.Instance.GetComponent<GiftManager>().FreeGiftTimeSpanLeft());
    }

    public void OnButtonOpenGiftBox()
    {
        EventManager.TriggerEvent("ClickedButtonGiftBox");
    }

    public void OnButtonClose()
    {
        Singleton<UIManager>.Instance.CloseFreeGift();
        Singleton<UIManager>.Instance.ShowGameOver2();

        // Rating is requested only when the score is over 200 and no rated flag has been saved,
        // with 0 as the default.
        if (Singleton<GameManager>.Instance.score > 200 && PlayerPrefs.GetInt(Constants.PrefKeyIsRatedGame, 0) == 0)
        {
            Singleton<GameManager>.Instance.shouldAskForRating = true;
        }

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }
}
