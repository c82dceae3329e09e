/*
 * Handles the prize panel. It shows the coin cost of a prize, and on pokeball events it first
 * deducts the cost and hides the controls, then hides all UI and asks for a random character
 * unlock. Listeners are active only between OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WinPrizePanelController : MonoBehaviour
{    
	public GameObject closeButton;
	public GameObject openPrizeButton;
	public GameObject pokeball;

	public Text numCoinsToWinPrizeText;

    private void Start()
	{
		numCoinsToWinPrizeText.text = string.Format("{0}", Singleton<GameManager>.Instance.numCoinsToWinPrize);
		Singleton<UIManager>.Instance.ShowCoinStat();
	}


	void OnEnable()
    {
        EventManager.StartListening("TouchedPokeball", OnTouchedPokeball);
        EventManager.StartListening("OpenedPokeball", OnOpenedPokeball);
    }

    void OnDisable()
    {
        EventManager.StopListening("TouchedPokeball", OnTouchedPokeball);
        EventManager.StopListening("OpenedPokeball", OnOpenedPokeball);
    }

	void OnTouchedPokeball()
	{
		closeButton.SetActive(false);
		openPrizeButton.SetActive(false);
		Singleton<UIManager>.Instance.HideCoinStat();

        // The cost is subtracted when the pokeball is touched, before it opens. UpdateCoinScore
        // then refreshes the coin display.
        Singleton<GameManager>.Instance.numCoins -= Singleton<GameManager>.Instance.numCoinsToWinPrize;

		Singleton<UIManager>.Instance.UpdateCoinScore();
	}


    void OnOpenedPokeball()
    {
    	Singleton<UIManager>.Instance.HideAll();
        EventManager.TriggerEvent("UnlockRandomCharacter");
    }


	public void OnButtonOpenPrize()
	{
		// Only raises an event. Nothing on this panel changes until TouchedPokeball arrives.
		EventManager.TriggerEvent("ClickedButtonOpenPokeball");


		Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
	}


    public void OnButtonClose()
    {
		Singleton<UIManager>.Instance.CloseWinPrize();
		// Closing after a finished game returns to the game over screen.
		if (Singleton<GameManager>.Instance.isGameOver)
			Singleton<UIManager>.Instance.ShowGameOver2();
    

		Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
	}
}
