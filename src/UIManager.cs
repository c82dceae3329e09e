/*
 * Panels are shown by instantiating a copy of a prefab under uiCanvas, naming it after the prefab
 * and pushing that name onto panelNamesStack. Closing looks the panel up by that name, destroys it
 * and removes the name. Each Show/Close pair wraps these two helpers, so a Close string has to
 * equal its prefab's name or the panel is never found. Every shown panel and every newly uncovered
 * panel is logged and sent as an analytics event. Score and coin updates also write their values
 * to PlayerPrefs, and BurstCoins animates reward coins flying to the coin counter.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

using DG.Tweening;
using UnityEngine.Analytics;
using UnityStandardAssets.ImageEffects;

//UI Manager is a singleton that handle all UI interface in the game
public class UIManager : Singleton<UIManager> {
	public GameObject bkgCamera;
	public GameObject uiCanvas;
	public GameObject weatherCanvas;
	public GameObject gameOver1Panel;
	public GameObject gameOver2Panel;
	public GameObject pausePanel;
	public GameObject tutorialPanel;
	public GameObject optionsPanel;
	public GameObject creditsPanel;
	public GameObject pickCharacterPanel;
	public GameObject freeGiftPanel;
	public GameObject dailyRewardPanel;
	public GameObject unlockCharacterPanel;
	public GameObject winPrizePanel;
	public GameObject sokobanChallengePanel;
	public GameObject challengesListPanel;
	public GameObject shopPanel;
	public GameObject thankYouPurchasingPanel;
	public GameObject loadingPanel;
	public GameObject ratePanel;
	public GameObject houseAdPanel;

	public Text scoreText;
	public Text bestScoreText;
	public Button pauseButton;

	public Text numCoinsText;

	public Text resumeCountText;

	public GameObject mazeNumberText;
	public GameObject scoreStat;
	public GameObject coinStat;

	public GameObject fireCrackerParticlePrefab;
	public GameObject hitParticlePrefab;
	public GameObject slashParticlePrefab;
	public GameObject pixelExplosionParticlePrefab;

	// coin image prefab
	public GameObject coinImagePrefab;

	[HideInInspector]
	public List<string> panelNamesStack;


	protected UIManager()
	{
	}

	//hide all UI
	public void HideAll()
	{		
		CloseTutorial();
		CloseGameOver1();
		CloseGameOver2();
		ClosePickCharacter();
		ClosePause();		
		CloseOptions();
		CloseCredits();
		CloseFreeGift();
		CloseDailyReward();
		CloseUnlockCharacter();
		CloseWinPrize();
		CloseSokobanChallenge();
		CloseChallengesList();
		CloseShop();
		CloseThankYouPurchasing();
		CloseRate();
		CloseHouseAd();
		HideStats();

		// This comes after the closes because CloseTutorial turns the pause button back on.
		pauseButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only the top of the stack is checked, so the same panel can open again while another panel
	/// sits above it. The caller gets null when nothing was opened.
	/// </summary>
	GameObject ShowPanel(GameObject panelPrefab)
	{
		// do not show the same panel as current
		if(panelNamesStack.Count > 0 &&
			panelNamesStack[panelNamesStack.Count - 1].Equals(panelPrefab.name))
		{
			return null;
		}

		var panelObj = Instantiate(panelPrefab);
		panelObj.name = panelPrefab.name;
		panelObj.SetActive(true);
		// Passing false keeps the prefab's local layout instead of preserving its world position.
		panelObj.transform.SetParent(uiCanvas.transform, false);
		panelNamesStack.Add(panelObj.name);

		Debug.Log(panelObj.name);

		// send analytic event
		Analytics.CustomEvent(panelObj.name);

		return panelObj;
	}

	void ClosePanel(string panelName)
	{
		// GameObject.Find only returns an active object, and closing a panel that is not open does
		// nothing here.
		var panelObj = GameObject.Find(panelName);
		if (panelObj != null)
		{
			Destroy(panelObj);
			// List.Remove drops the first matching name, and then the panel now on top is
			// reported.
			panelNamesStack.Remove(panelName);

			if (panelNamesStack.Count > 0)
			{
				Debug.Log(panelNamesStack[panelNamesStack.Count - 1]);

				// send analytic event
				Analytics.CustomEvent(panelNamesStack[panelNamesStack.Count - 1]);
			}				
		}
	}

	//show 'tutorial' panel
	public void ShowTutorial()
	{
		ShowPanel(tutorialPanel);
		ShowStats();

		var mazeNumberObj = Instantiate(mazeNumberText);
		mazeNumberObj.name = mazeNumberText.name;
		// Shows the next maze number, so with 0 mazes finished the text reads Maze 1.
		mazeNumberObj.GetComponent<TextMesh>().text = string.Format("Maze {0}", Singleton<GameManager>.Instance.numMazesFinished + 1);
		// From() plays the tween in reverse: the label starts 3.2 units further along z and slides
		// back to the prefab's z over 0.5 seconds.
		mazeNumberObj.transform.DOLocalMoveZ(mazeNumberText.transform.localPosition.z + 3.2f, 0.5f).SetEase(Ease.OutBack).From();
	}

	// close 'tutorial' panel
	public void CloseTutorial()
	{
		ClosePanel("TutorialPanel");

		// The pause button appears once the tutorial is gone, whether or not the tutorial panel
		// was open.
		pauseButton.gameObject.SetActive(true);

		var mazeNumberObj = GameObject.Find(mazeNumberText.name);
		if(mazeNumberObj != null) 
		{
			// The exit tween moves the label to the same offset and destroys it by name when it
			// finishes. The label is not tracked in panelNamesStack.
			mazeNumberObj.transform.DOLocalMoveZ(mazeNumberText.transform.localPosition.z + 3.2f, 0.5f).SetEase(Ease.InBack).OnComplete(()=> {
				Destroy(GameObject.Find(mazeNumberText.name));
			});			
		}
	}

	// show pick character panel
	public void ShowPickCharacter()
	{
		ShowPanel(pickCharacterPanel);
	}

	// close pick character panel
	public void ClosePickCharacter()
	{
		ClosePanel("PickCharacterPanel");
	}

	//show 'gameOver' 1 panel
	public void ShowGameOver1()
	{
		// play gray scale effect
		Camera.main.GetComponent<Grayscale>().enabled = true;

		// Grayscale on the main camera is switched on before the panel opens. The matching Close
		// turns it off again even if the panel was not open.
		ShowPanel(gameOver1Panel);
	}

	//show 'gameOver' panel
	public void ShowGameOver2()
	{
		// play gray scale effect
		Camera.main.GetComponent<Grayscale>().enabled = true;

		ShowPanel(gameOver2Panel);
	}

	//close 'gameOver 1' panel
	public void CloseGameOver1()
	{
		// cancel gray scale effect
		Camera.main.GetComponent<Grayscale>().enabled = false;

		ClosePanel("GameOver1Panel");
	}

	//close 'gameOver 2' panel
	public void CloseGameOver2()
	{
		// cancel gray scale effect
		Camera.main.GetComponent<Grayscale>().enabled = false;

		ClosePanel("GameOver2Panel");
	}

	//show 'pause' panel
	public void ShowPause()
	{
		// play gray scale effect
		Camera.main.GetComponent<Grayscale>().enabled = true;

		ShowPanel(pausePanel);
	}

	//close 'pause' panel
	public void ClosePause()
	{
		// cancel gray scale effect
		Camera.main.GetComponent<Grayscale>().enabled = false;

		ClosePanel("PausePanel");
	}

	// show 'options' panel
	public void ShowOptions()
	{
		ShowPanel(optionsPanel);
	}

	// close 'options' panel
	public void CloseOptions()
	{
		ClosePanel("OptionsPanel");
	}	

	// show 'credits' panel
	public void ShowCredits()
	{
		ShowPanel(creditsPanel);
	}

	// close 'credits' panel
	public void CloseCredits()
	{
		ClosePanel("CreditsPanel");
	}

	public void ShowFreeGift()
	{
        ShowPanel(freeGiftPanel);
	}

	public void CloseFreeGift()
	{
		ClosePanel("FreeGiftPanel");
	}

	public void ShowDailyReward()
	{
        ShowPanel(dailyRewardPanel);
	}

	public void CloseDailyReward()
	{
		ClosePanel("DailyRewardPanel");
	}

	public void ShowUnlockCharacter(int characterIndex)
	{
		var unlockCharacterPanelObj = ShowPanel(unlockCharacterPanel);
		// ShowPanel returns null when this panel is already on top, so the index is only set on a
		// newly opened panel.
		if (unlockCharacterPanelObj != null)
		{
			unlockCharacterPanelObj.GetComponent<UnlockCharacterPanelController>().characterToUnlockIndex = characterIndex;
		}
	}

	public void CloseUnlockCharacter()
	{
		ClosePanel("UnlockCharacterPanel");
	}

	public void ShowWinPrize()
	{
		ShowPanel(winPrizePanel);
	}

	public void CloseWinPrize()
	{
		ClosePanel("WinPrizePanel");
	}

	public void ShowSokobanChallenge()
	{
		ShowPanel(sokobanChallengePanel);
	}

	public void CloseSokobanChallenge()
	{
		ClosePanel("SokobanChallengePanel");
	}

	public void ShowChallengesList()
	{
		ShowPanel(challengesListPanel);
	}

	public void CloseChallengesList()
	{
		ClosePanel("ChallengesListPanel");
	}

	public void ShowShop()
	{
		ShowPanel(shopPanel);
	}

	public void CloseShop()
	{
		ClosePanel("ShopPanel");
	}

	public void ShowThankYouPurchasing()
	{
		ShowPanel(thankYouPurchasingPanel);
	}

	public void CloseThankYouPurchasing()
	{
		ClosePanel("ThankYouPurchasingPanel");
	}

	public void ShowLoading()
	{
		ShowPanel(loadingPanel);
	}

	public void CloseLoading()
	{
		ClosePanel("LoadingPanel");
	}

	public void ShowRate()
	{
		ShowPanel(ratePanel);
	}

	public void CloseRate()
	{
		ClosePanel("RatePanel");
	}

	public void ShowHouseAd()
	{
		ShowPanel(houseAdPanel);
	}

	public void CloseHouseAd()
	{
		ClosePanel("HouseAdPanel");
	}

	public void ShowStats()
	{
		ShowScoreStat();
		ShowCoinStat();
	}

	public void HideStats()
	{
		HideScoreStat();
		HideCoinStat();
	}

	public void ShowScoreStat()
	{
		scoreStat.SetActive(true);
		// Moving the stat to last sibling draws it over the other canvas children.
		scoreStat.transform.SetAsLastSibling();
	}

	public void HideScoreStat()
	{		
        scoreStat.SetActive(false);
	}

	public void ShowCoinStat()
	{
		coinStat.SetActive(true);
		coinStat.transform.SetAsLastSibling();
	}

	public void HideCoinStat()
	{		
        coinStat.SetActive(false);
	}

	// update score UI
	public void UpdateScore()
	{
		if (scoreText != null)
		{
			scoreText.text = string.Empty + Singleton<GameManager>.Instance.score;
		}
	}

	public void UpdateBestScore()
	{
		if (bestScoreText != null)
		{
			bestScoreText.text = string.Empty + Singleton<GameManager>.Instance.bestScore;
		}
		// The best score is saved even when there is no text to update.
		PlayerPrefs.SetInt(Constants.PrefKeyBestScore, Singleton<GameManager>.Instance.bestScore);
		PlayerPrefs.Save();
	}

	// update coin UI
	public void UpdateCoinScore()
	{
		if (numCoinsText != null)
		{
			numCoinsText.text = string.Empty + Singleton<GameManager>.Instance.numCoins;
		}
		PlayerPrefs.SetInt(Constants.PrefKeyNumCoins, Singleton<GameManager>.Instance.numCoins);
		PlayerPrefs.Save();
	}

	// coins explode animation
	public void BurstCoins(int numRewardedCoins)
	{
		ShowCoinStat();

		var coinImgMaxNum = 30;
		// At most 30 coin images are animated. With 50 coins, 30 images fly and the other 20 are
		// added at once below.
		var coinImgNum = Mathf.Min(numRewardedCoins, coinImgMaxNum); // limit max coin images
		for(int i = 0; i < coinImgNum; i++)
		{
			var randomScale = Random.Range(1.5f, 2f);
			var randomAngle = Random.Range(0, 360);
			// Integer Random.Range excludes its max, so x is -320 to 319 and y is -240 to 239 in
			// canvas-local units. The angle is likewise a whole degree from 0 to 359.
			var randomPos = new Vector3(Random.Range(-320, 320), Random.Range(-240, 240), 0);

			GameObject coinImgObj = Instantiate(coinImagePrefab);

			coinImgObj.transform.SetParent(uiCanvas.transform);
			// Local position, scale and angle are set after parenting, so they are all in canvas
			// space.
			coinImgObj.transform.localPosition = randomPos;
			coinImgObj.transform.localScale =  new Vector3(randomScale, randomScale, randomScale);
			coinImgObj.transform.localEulerAngles = new Vector3(0, 0, randomAngle);
			// Each image stays hidden until its random start delay of 0.1 to 0.5 seconds has
			// passed.
			coinImgObj.SetActive(false);

			Sequence sequence = DOTween.Sequence();
			sequence.PrependInterval(Random.Range(0.1f, 0.5f));
			sequence.AppendCallback(()=> { 
				coinImgObj.SetActive(true); 
			});
			sequence.AppendInterval(Random.Range(1f, 2f));
			// After 1 to 2 seconds on screen, the coin moves to the coin counter in 0.25 to 0.5
			// seconds, easing in.
			sequence.Append(coinImgObj.transform.DOMove(numCoinsText.transform.position, Random.Range(0.25f, 0.5f)).SetEase(Ease.InQuad));
			sequence.AppendCallback(()=> { 
				// Each landing coin adds one to the total and saves it, so the counter climbs one
				// coin at a time.
				Singleton<GameManager>.Instance.numCoins += 1;
				UpdateCoinScore();

				Destroy(coinImgObj);

				Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.pickupCoinSound);
			});
		}

		// add the remaining coins at once
		if (coinImgNum < numRewardedCoins)
		{
			// The remainder is added to the total and shown immediately, while the animated coins
			// are still pending.
			Singleton<GameManager>.Instance.numCoins += (numRewardedCoins - coinImgNum);
			numCoinsText.text = string.Format("{0}", Singleton<GameManager>.Instance.numCoins);
		}

		// This saves the instantly added remainder; each landing coin saves the total again.
		UpdateCoinScore();
	}

	public void OnButtonShop()
	{
		// Button handler that opens the shop panel.
		this.ShowShop();
	}
}
