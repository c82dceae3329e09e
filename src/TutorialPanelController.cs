/*
 * Runs the start-screen tutorial. It plays an endless hand animation showing right and left
 * swipes, slides in the side button groups, and makes a one-shot choice between a house ad, a
 * rating prompt or the rate button. It also refreshes the challenge status tag once per second.
 * The DOTween sequence is kept in actionsSequence so OnDestroy can kill it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialPanelController : MonoBehaviour
{
	public GameObject handImage;
	public GameObject tapImage;

	public GameObject leftButtonsGroup;
	public GameObject rightButtonsGroup;

	public GameObject statusTag;
	public GameObject selectCharacterButton;
	public GameObject rateButton;

	private Sequence actionsSequence;

    private void Start()
    {
		RepeatMoveHand();

		// From() slides each group in from just past its screen edge after 0.5s. On 1920x1080 the
		// integer half-width is 568, so the left group starts at -688 and the right group at 688.
		leftButtonsGroup.transform.DOLocalMoveX(-640 * Screen.width / Screen.height / 2 - 120f, 0.5f).From().SetEase(Ease.InOutBack).SetDelay(0.5f);
		rightButtonsGroup.transform.DOLocalMoveX(640 * Screen.width / Screen.height / 2 + 120f, 0.5f).From().SetEase(Ease.InOutBack).SetDelay(0.5f);

		
		// The first matching branch wins. The house ad shows in early sessions while store-ad
		// opens stay at most 1 and house-ad closes at most 9. Otherwise the rating prompt shows,
		// and otherwise later replays get the rate button. The final else is reached only by early
		// sessions whose ad counts are too high.
		if (Singleton<GameManager>.Instance.sessionReplayCount <= 1 && PlayerPrefs.GetInt(Constants.PrefKeyNumOpenStoreHouseAd, 0) <= 1 && PlayerPrefs.GetInt(Constants.PrefKeyNumCloseHouseAd, 0) <= 9)
		{
            Singleton<UIManager>.Instance.ShowHouseAd();

            rateButton.SetActive(false);
        }
		else if (Singleton<GameManager>.Instance.shouldAskForRating)
		{
			Singleton<UIManager>.Instance.ShowRate();
			rateButton.SetActive(false);
        }
		else if (Singleton<GameManager>.Instance.sessionReplayCount > 1)
		{
			rateButton.transform.DOLocalMoveY(-700f, 0.5f).From().SetEase(Ease.InOutBack).SetDelay(1f);
		}
		else
		{
            rateButton.SetActive(false);
        }

		// Runs at once, then every second, so the countdown text ticks.
		InvokeRepeating("UpdateTimerText", 0f, 1f);
    }



	/// <summary>
	/// One loop lasts 5s: hold 0.5s, move 1.5s, idle 0.5s, once toward the right and once toward
	/// the left. The positions are taken once, from the hand's world position when the sequence is
	/// built.
	/// </summary>
	void RepeatMoveHand()
	{
		float holdDuration = 0.5f;
		float moveDuration = 1.5f;

		float idleDuration = 0.5f;

		//Animation step
		Vector3 startPosition = handImage.transform.position;
		// The hand nudges up 10 units to mark the tap before it slides.
		Vector3 tapPosition = startPosition + new Vector3(0, 10f, 0);

		Vector3 endPositionLeft = tapPosition + new Vector3(-150f, -40f, 0);
		Vector3 endPositionRight = tapPosition + new Vector3(150f, 40f, 0);


		actionsSequence = DOTween.Sequence().SetLoops(-1);

		actionsSequence.AppendCallback(() =>
		{
			handImage.transform.position = startPosition;
			handImage.GetComponent<CanvasGroup>().alpha = 1f;
			handImage.SetActive(true);
			tapImage.SetActive(false);
		}).AppendInterval(holdDuration).AppendCallback(() =>
		{
			handImage.transform.position = tapPosition;
			tapImage.SetActive(true);
			// The fade takes half the move time, so the hand is fully faded at 0.75s while it is
			// still moving.
			handImage.GetComponent<CanvasGroup>().DOFade(0.0f, moveDuration / 2).SetEase(Ease.OutQuart);
		}).Append(handImage.transform.DOMove(endPositionRight, moveDuration).SetEase(Ease.OutQuart)).AppendCallback(() =>
		{
			handImage.SetActive(false);
			tapImage.SetActive(false);
		}).AppendInterval(idleDuration).AppendCallback(() =>
		{
			handImage.transform.position = startPosition;
			handImage.GetComponent<CanvasGroup>().alpha = 1f;
			handImage.SetActive(true);
			tapImage.SetActive(false);
		}).AppendInterval(holdDuration).AppendCallback(() =>
		{
			handImage.transform.position = tapPosition;
			tapImage.SetActive(true);
			handImage.GetComponent<CanvasGroup>().DOFade(0.0f, moveDuration / 2).SetEase(Ease.OutQuart);
		}).Append(handImage.transform.DOMove(endPositionLeft, moveDuration).SetEase(Ease.OutQuart)).AppendCallback(() =>
		{
			handImage.SetActive(false);
			tapImage.SetActive(false);
		}).AppendInterval(idleDuration);
	}

	/// <summary>
	/// The sequence loops forever. It must be killed here, or it would keep driving the hand and
	/// tap objects after this panel is gone.
	/// </summary>
	void OnDestroy()
	{
		actionsSequence.Kill();
	}


	void UpdateTimerText()
	{
		// When a challenge is open, the tag blinks and reads NEW. Otherwise it shows the time
		// left, and the character button blinks instead.
		bool available = Singleton<GameManager>.Instance.GetComponent<ChallengeManager>().IsChallengeAvailable();

		if (available)
		{
			statusTag.GetComponent<BlinkingButton>().StartBlinking();

			statusTag.GetComponentInChildren<Text>().text = "NEW";
		}
		else
		{
            statusTag.GetComponentInChildren<Text>().text = string.Format("{0}", Singleton<GameManager>.Instance.GetComponent<ChallengeManager>().ChallengeTimeSpanLeft());

			selectCharacterButton.GetComponent<BlinkingButton>().StartBlinking();
        }
	}


    public void OnButtonPickCharacter()
    {
		Singleton<UIManager>.Instance.ShowPickCharacter();

		Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }


    public void OnButtonOptions()
    {
		Singleton<UIManager>.Instance.ShowOptions();

		Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

	public void OnButtonChallengesList()
	{
		Singleton<UIManager>.Instance.ShowChallengesList();
	}

	public void OnButtonRate()
	{
		Singleton<GameManager>.Instance.RateGame();       
	}
}
