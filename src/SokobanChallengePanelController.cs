/*
 * Drives the Sokoban challenge HUD. It shows the move count and challenge number, reacts to move,
 * win and pickup-arrival events from EventManager, and leads the player through the win text,
 * reward collection and continue steps. Start resets every element with HideAll, then shows only
 * the stats, quit and function buttons. Listeners are added in OnEnable and removed in OnDisable,
 * so a disabled panel gets no events. After a win the flow runs OnWonSokobanLevel, then
 * OnArrivedPickingUp, then goes straight to the continue button, or through OnButtonCollectReward
 * first when the reward is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SokobanChallengePanelController : MonoBehaviour
{
    public GameObject statContainer;
    public Text numMovesText;
    public Text challengeIdText;
    public GameObject quitButton;
    public GameObject functionButtons;
    public GameObject collectRewardButton;
    public GameObject continueButton;
    public GameObject instructionsButton;
    public GameObject numCoinsRewardedContainer;

    public Text wonText;
    public Text infoText;

    public GameObject instructionsPanel;

    [HideInInspector]
    private int levelIndex;
    /// <summary>
    /// Coin reward read from SokobanMapManager in Start. A value of zero or less skips the collect
    /// step and shows continue directly.
    /// </summary>
    private int numCoinsReward;


    // Use this for initialization
    private void Start()
    {
        // HideAll also hides the instructions panel, so the challenge 0 check below must run after
        // it to show the panel again.
        HideAll();

        statContainer.SetActive(true);
        quitButton.SetActive(true);
        functionButtons.SetActive(true);


        numCoinsReward = Singleton<GameManager>.Instance.GetComponent<SokobanMapManager>().rewardValue;

        numMovesText.text = "0";

        int challengeId = Singleton<GameManager>.Instance.GetComponent<SokobanMapManager>().puzzleIndex;
        // puzzleIndex is zero-based, so index 0 is displayed as "Challenge 1".
        challengeIdText.text = string.Format("Challenge {0}", challengeId + 1);


        // Only the first challenge opens the instructions automatically. From index 5 on, the help
        // button is removed entirely.
        if (challengeId == 0)
            instructionsPanel.SetActive(true);

        if (challengeId >= 5)
        {
            instructionsButton.SetActive(false);
        }
    }

    void OnEnable()
    {
        EventManager.StartListening("MoveSokobanLevel", OnMoveSokobanLevel);

        EventManager.StartListening("WonSokobanLevel", OnWonSokobanLevel);

        EventManager.StartListening("ArrivedPickupPoint", OnArrivedPickingUp);
    }

    void OnDisable()
    {
        EventManager.StopListening("MoveSokobanLevel", OnMoveSokobanLevel);

        EventManager.StopListening("WonSokobanLevel", OnWonSokobanLevel);

        EventManager.StopListening("ArrivedPickupPoint", OnArrivedPickingUp);
    }

    void HideAll()
    {
        statContainer.SetActive(false);
        quitButton.SetActive(false);
        functionButtons.SetActive(false);
        collectRewardButton.SetActive(false);
        continueButton.SetActive(false);
        infoText.gameObject.SetActive(false);
        wonText.gameObject.SetActive(false);
        numCoinsRewardedContainer.SetActive(false);
        instructionsPanel.SetActive(false);
    }

    void OnMoveSokobanLevel(int movesLength)
    {
        // The first move slides the instructions away if they are still showing.
        if (instructionsPanel.activeSelf) HideInstructions();

        numMovesText.text = string.Format("{0}", movesLength);
    }

    void OnWonSokobanLevel()
    {
        HideAll();

        wonText.gameObject.SetActive(true);

        // From() makes wonText start at this X and tween back to its laid-out position. The
        // expression uses integer math: on 1920x1080, 640*1920/1080 = 1137, and /2 gives 568.
        wonText.transform.DOMoveX(640 * Screen.width / Screen.height / 2, 1f, false).SetEase(Ease.InOutElastic).From();

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonMoveSound);
    }

    public void OnButtonQuit()
    {
        Singleton<GameManager>.Instance.NewGame();

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonContinue()
    {

        // The interstitial is requested before NewGame starts the next game.
        Singleton<GameManager>.Instance.ShowInterstitialAd();

        Singleton<GameManager>.Instance.NewGame();

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonUndo()
    {
        EventManager.TriggerEvent("UndoSokobanLevel");

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }


    public void OnButtonReset()
    {

        EventManager.TriggerEvent("ResetSokobanLevel");

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    void ShowInstructions()
    {
        instructionsPanel.SetActive(true);

        // The panel is placed 640 units above its rest position, then slides down to local y 0
        // over 0.5s.
        instructionsPanel.transform.localPosition = new Vector3(0f, 640f, 0f);

        instructionsPanel.transform.DOLocalMoveY(0, 0.5f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonMoveSound);
        });
    }

    void HideInstructions()
    {
        // The panel stays active until the slide-out finishes. activeSelf is therefore still true
        // during the slide, and a help press in that time calls HideInstructions again.
        instructionsPanel.transform.DOLocalMoveY(640f, 0.5f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            instructionsPanel.SetActive(false);

            Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonMoveSound);
        });
    }

    public void OnButtonHelp()
    {

        if (instructionsPanel.activeSelf)
            HideInstructions();
        else
            ShowInstructions();

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }



    public void OnButtonCollectReward()
    {
        collectRewardButton.SetActive(false);
        wonText.gameObject.SetActive(false);

        //Fireworks
        GameObject fireCracker = Instantiate(Singleton<UIManager>.Instance.fireCrackerParticlePrefab);
        // Parented to this panel, so the fireworks are destroyed along with it.
        fireCracker.transform.parent = this.transform;
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.fireworksSound);




        Singleton<UIManager>.Instance.BurstCoins(numCoinsReward);
        numCoinsRewardedContainer.SetActive(true);

        numCoinsRewardedContainer.GetComponentInChildren<Text>().text = string.Format("{0}", numCoinsReward);

        // Punches to 2x over 0.5s. After that delay, an endless yoyo scale toward 1.2 keeps the
        // coin count pulsing.
        numCoinsRewardedContainer.transform.DOPunchScale(new Vector3(2, 2, 2), 0.5f, 30);
        numCoinsRewardedContainer.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetDelay(0.5f).SetLoops(-1, LoopType.Yoyo);



        continueButton.SetActive(true);

        infoText.gameObject.SetActive(true);
        // The countdown is computed once here and is not refreshed while the panel is open.
        infoText.text = string.Format("Next Challenge in {0}", Singleton<GameManager>.Instance.GetComponent<ChallengeManager>().ChallengeTimeSpanLeft());

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }




    void OnArrivedPickingUp()
    {
        // Tweens wonText to the same X that OnWonSokobanLevel started it from, so it slides back
        // out. The right button appears only once that move completes.
        wonText.transform.DOMoveX(640 * Screen.width / Screen.height / 2, 1f, false).SetEase(Ease.InOutElastic).OnComplete(() =>
        {

            if (numCoinsReward <= 0)
                continueButton.SetActive(true);
            else
            {
                collectRewardButton.SetActive(true);
                collectRewardButton.GetComponent<BlinkingButton>().StartBlinking();
            }

            Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonMoveSound);
        });

    }



}
