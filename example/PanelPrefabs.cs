/*
 * Builds every UI panel prefab for a UIManager and stores each on that manager's field. Build
 * describes each panel as a name plus part specs. Panel turns those specs into a prefab with its
 * controller, its parts and its wired controls, and Done then passes the controller to
 * Placeholders.Fill and returns the root object. Panels whose fields must be edited after filling
 * call Placeholders.Fill themselves and take gameObject directly. List items are built as prefabs
 * of their own and stored on the list panel's sample fields. ScrollSnap adds the paged views and
 * Tile adds the preview meshes that some controllers need.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The UI panels UIManager opens, one prefab each, named as UIManager.ClosePanel looks them up. A
/// panel carries its controller and the parts its fields need; its buttons are wired to the
/// controller's handlers ("path/to/button:Handler"; a name ending in Toggle makes a toggle). A
/// panel's other parts are blank placeholders. List items are made the same way.
/// </summary>
public static class PanelPrefabs
{
	public static void Build(UIManager ui)
	{
		// Parts without a handler, such as statusTag here, are made but not wired. A middle path
		// segment such as leftButtonsGroup becomes the parent part of the segment after it.
		TutorialPanelController tutorial = Panel<TutorialPanelController>("TutorialPanel",
			"leftButtonsGroup/optionsButton:OnButtonOptions", "leftButtonsGroup/challengesButton:OnButtonChallengesList",
			"leftButtonsGroup/challengesButton/statusTag", "rightButtonsGroup/selectCharacterButton:OnButtonPickCharacter",
			"rightButtonsGroup/shopButton:OnButtonShop", "rateButton:OnButtonRate");
		ui.tutorialPanel = Done(tutorial);

		ui.gameOver1Panel = Done(Panel<GameOver1PanelController>("GameOver1Panel",
			"useCoinsButton:OnButtonUseCoinsToContinue", "useCoinsButton/useCoinsButtonText", "watchAdButton:OnButtonWatchAdToContinue"));

		ui.gameOver2Panel = Done(Panel<GameOver2PanelController>("GameOver2Panel",
			"dailyRewardButton:OnButtonDailyReward", "winPrizeButton:OnButtonWinPrize", "watchAdButton:OnButtonWatchAd",
			"rateButton:OnButtonRate", "freeGiftButton:OnButtonGift", "bottomButtonsGroup/optionsButton:OnButtonOptions",
			"bottomButtonsGroup/shareButton:OnButtonShare", "bottomButtonsGroup/replayButton:OnButtonReplay",
			"bottomButtonsGroup/leaderboardButton:OnButtonLeaderboard", "polaroid/polaroidImage"));

		// Tapping anywhere on the pause panel resumes.
		PausePanelController pause = Panel<PausePanelController>("PausePanel", "optionsButton:OnButtonOptions");
		// The panel root has neither a Button nor a Toggle, so Wire gives it a RawImage and a
		// Button of its own and links the handler to the whole panel.
		Wire(pause.gameObject, "OnTapToResume");
		ui.pausePanel = Done(pause);

		OptionsPanelController options = Panel<OptionsPanelController>("OptionsPanel",
			"musicToggle:OnToggleOptionMusic", "soundToggle:OnToggleOptionSound", "batterySavingToggle:OnToggleBatterySaving",
			"shadowToggle:OnToggleShadow", "weatherEffectsToggle:OnToggleWeatherEffects", "rateButton:OnButtonRate",
			"removeAdsButton:OnButtonRemoveAds", "restorePurchasesButton:OnButtonRestorePurchases",
			"creditsButton:OnButtonCredits", "closeButton:OnButtonCloseOptions");
		// Fill runs here rather than through Done because the next lines read the controller's
		// toggle fields. The root is then taken directly, as Done would take it.
		Placeholders.Fill(options);
		options.musicToggle.isOn = true;
		options.soundToggle.isOn = true;
		options.shadowToggle.isOn = true;
		options.weatherEffectsToggle.isOn = true;
		options.batterySavingToggle.isOn = false;
		ui.optionsPanel = options.gameObject;

		ui.creditsPanel = Done(Panel<CreditsPanelController>("CreditsPanel", "closeButton:OnButtonClose"));

		PickCharacterPanelController pick = Panel<PickCharacterPanelController>("PickCharacterPanel",
			"shareButton:OnButtonShare", "closeButton:OnButtonClose");
		// The scroll view is made under the panel, and its content part comes back through the out
		// parameter, so both fields point into the same hierarchy.
		pick.charactersScrollSnap = ScrollSnap(pick.transform, "charactersScrollSnap", out pick.scrollSnapContent);
		// The list item goes through Panel with no parent passed, so it is a separate prefab. Its
		// priceText sits under buyButton, which is wired to OnBuyButton.
		CharacterListItem item = Panel<CharacterListItem>("CharacterListItem", "selectButton:OnSelectButton",
			"buyButton:OnBuyButton", "buyButton/priceText");
		// The item is filled and set on the sample field before Done(pick), so the panel's own
		// Fill runs with the sample already in place.
		pick.sampleCharacterListItem = Done(item);
		ui.pickCharacterPanel = Done(pick);

		ui.freeGiftPanel = Done(Panel<FreeGiftPanelController>("FreeGiftPanel",
			"openGiftButton:OnButtonOpenGiftBox", "continueButton:OnButtonClose"));

		// Streak rows: the day before, today and the days after, each with its reward.
		DailyRewardPanelController daily = Panel<DailyRewardPanelController>("DailyRewardPanel",
			"closeButton:OnButtonClose", "collectButton:OnButtonCollectDailyReward", "continueButton:OnButtonContinue");
		// There are four rows, row1 to row4. Panel only makes parts from spec strings, so each
		// row's RawImage and CanvasGroup and its three named children are added here by hand.
		daily.rows = new GameObject[4];
		for (int i = 0; i < daily.rows.Length; i++) {
			daily.rows[i] = Placeholders.Part(daily.transform, "row" + (i + 1));
			daily.rows[i].AddComponent<RawImage>();
			daily.rows[i].AddComponent<CanvasGroup>();
			Placeholders.Part(daily.rows[i].transform, "RewardValueText").AddComponent<Text>();
			Placeholders.Part(daily.rows[i].transform, "CoinImage").AddComponent<RawImage>();
			Placeholders.Part(daily.rows[i].transform, "DaysInARowText").AddComponent<Text>();
		}
		ui.dailyRewardPanel = Done(daily);

		UnlockCharacterPanelController unlock = Panel<UnlockCharacterPanelController>("UnlockCharacterPanel",
			"closeButton:OnButtonClose", "shareButton:OnButtonShare", "selectButton:OnButtonSelect");
		// As with the options panel, Fill comes first so that newText can be set, and the root is
		// taken without Done.
		Placeholders.Fill(unlock);
		unlock.newText.GetComponent<Text>().text = "NEW";
		ui.unlockCharacterPanel = unlock.gameObject;

		WinPrizePanelController prize = Panel<WinPrizePanelController>("WinPrizePanel",
			"closeButton:OnButtonClose", "openPrizeButton:OnButtonOpenPrize");
		// The pokeball is a child part that carries its own Pokeball component. That component is
		// filled separately, because Done(prize) hands only the panel's controller to Fill.
		prize.pokeball = Placeholders.Part(prize.transform, "Pokeball");
		Placeholders.Fill(prize.pokeball.AddComponent<Pokeball>());
		ui.winPrizePanel = Done(prize);

		SokobanChallengePanelController sokoban = Panel<SokobanChallengePanelController>("SokobanChallengePanel",
			"statContainer/numMovesText", "statContainer/challengeIdText", "quitButton:OnButtonQuit",
			"functionButtons/undoButton:OnButtonUndo", "functionButtons/resetButton:OnButtonReset",
			"functionButtons/instructionsButton:OnButtonHelp", "collectRewardButton:OnButtonCollectReward",
			"continueButton:OnButtonContinue");
		// Filled before wonText and instructionsPanel are read. The two statContainer texts and
		// the functionButtons wiring come from the specs above.
		Placeholders.Fill(sokoban);
		sokoban.wonText.text = "Well done!";
		sokoban.instructionsPanel.GetComponent<Text>().text = "Push every box onto a switch";
		ui.sokobanChallengePanel = sokoban.gameObject;

		ChallengesListPanelController challenges = Panel<ChallengesListPanelController>("ChallengesListPanel", "closeButton:OnButtonClose");
		challenges.scrollSnap = ScrollSnap(challenges.transform, "challengesScrollSnap", out challenges.scrollSnapContent);
		ChallengeListItem challenge = Panel<ChallengeListItem>("ChallengeListItem", "selectButton:OnSelectButton",
			"unlockButton:OnUnlockButton", "unlockButton/unlockButtonText");
		// Four wall tiles, PreviewWall0 to PreviewWall3, and one box tile are each made by Tile as
		// a separate prefab with a unit mesh.
		challenge.wallPrefabs = new GameObject[4];
		for (int i = 0; i < challenge.wallPrefabs.Length; i++) {
			challenge.wallPrefabs[i] = Tile("PreviewWall" + i);
		}
		challenge.boxPrefab = Tile("PreviewBox");
		// Fill comes before newTag is read. The tag gets its text and is then hidden, so a fresh
		// item shows no tag until something activates it.
		Placeholders.Fill(challenge);
		challenge.newTag.GetComponent<Text>().text = "NEW";
		challenge.newTag.SetActive(false);
		// The item's root goes onto sampleListItem directly, since Fill has already run; the list
		// panel itself still goes through Done.
		challenges.sampleListItem = challenge.gameObject;
		ui.challengesListPanel = Done(challenges);

		ShopPanelController shop = Panel<ShopPanelController>("ShopPanel", "buyCoinsButton:OnButtonBuyCoins",
			"buyCoinsButton/priceText", "buyCoinsButton/buyCoinsDescText", "watchAdButton:OnButtonWatchAd", "closeButton:OnButtonClose");
		// Filled before buyCoinsDescText is set. That text was made from the
		// buyCoinsButton/buyCoinsDescText spec, which has no handler.
		Placeholders.Fill(shop);
		shop.buyCoinsDescText.text = "2000 coins";
		ui.shopPanel = shop.gameObject;

		ui.thankYouPurchasingPanel = Done(Panel<ThankYouPurchasingPanelController>("ThankYouPurchasingPanel",
			"claimButton:OnButtonClaimPurchase"));

		LoadingPanel loading = Panel<LoadingPanel>("LoadingPanel");
		// The loading panel has no part specs; only its root gets a CanvasGroup before Done.
		loading.gameObject.AddComponent<CanvasGroup>();
		ui.loadingPanel = Done(loading);

		RatePanelController rate = Panel<RatePanelController>("RatePanel", "bkgPanel/okButton:OnButtonOk",
			"bkgPanel/okButton/okButtonText", "bkgPanel/laterButton:OnButtonLater");
		rate.numRewardedCoins = 50;
		ui.ratePanel = Done(rate);

		HouseAdPanelController houseAd = Panel<HouseAdPanelController>("HouseAdPanel", "bkgPanel/appImage:OnTapImage",
			"bkgPanel/closeButton:OnButtonClose");
		houseAd.androidAppId = "id=com.example.anothergame";
		houseAd.iOSAppId = "id000000000";
		ui.houseAdPanel = Done(houseAd);
	}

	/// <summary>
	/// A panel prefab with its controller and its buttons, wired to their handlers.
	/// </summary>
	static T Panel<T>(string name, params string[] parts) where T : MonoBehaviour
	{
		// The controller is added to the root before any parts exist, so the root's component is
		// what Done and Fill later receive.
		GameObject panel = Engine.NewPrefab(name);
		T controller = panel.AddComponent<T>();
		foreach (string part in parts) {
			// Splitting on ':' gives the path and, when present, the handler.
			// 'bkgPanel/okButton:OnButtonOk' gives path bkgPanel/okButton and handler OnButtonOk;
			// a spec with no colon gives a one-element array and no wiring.
			string[] pathAndHandler = part.Split(':');
			Transform parent = panel.transform;
			string[] path = pathAndHandler[0].Split('/');
			// Every segment but the last becomes a Part under the one before it, so 'a/b/c' makes
			// a, then b under a, then c under b.
			for (int i = 0; i < path.Length - 1; i++) {
				parent = Placeholders.Part(parent, path[i]).transform;
			}
			string last = path[path.Length - 1];
			GameObject obj;
			// Only the last segment's name decides the kind. A name such as musicToggle gets a
			// RawImage and a Toggle; any other name goes through UiPart, and if it is wired, Wire
			// adds a Button when it has none.
			if (last.EndsWith("Toggle")) {
				obj = Placeholders.Part(parent, last);
				obj.AddComponent<RawImage>();
				obj.AddComponent<Toggle>();
			} else {
				obj = Placeholders.UiPart(parent, last);
			}
			// Only index 1 is read, so any text after a second colon is ignored.
			if (pathAndHandler.Length > 1) {
				Wire(obj, pathAndHandler[1]);
			}
		}
		return controller;
	}

	static GameObject Done(MonoBehaviour controller)
	{
		// The shared last step: fill the controller, then return the root object that UIManager
		// stores.
		Placeholders.Fill(controller);
		return controller.gameObject;
	}

	static void Wire(GameObject obj, string handler)
	{
		// A Toggle keeps its Toggle and gets no Button. Anything else without a Button, such as a
		// bare panel root, gets a RawImage and a Button, so the HandlerLink always sits beside a
		// control.
		if (obj.GetComponent<Button>() == null && obj.GetComponent<Toggle>() == null) {
			obj.AddComponent<RawImage>();
			obj.AddComponent<Button>();
		}
		obj.AddComponent<HandlerLink>().handler = handler;
	}

	/// <summary>
	/// A paged scroll view; its first child is the content that holds the pages.
	/// </summary>
	static GameObject ScrollSnap(Transform owner, string name, out Transform content)
	{
		GameObject scroll = Placeholders.Part(owner, name);
		// The content part is made before the ScrollSnap component is added, so it is already the
		// scroll view's first child when the component is attached.
		content = Placeholders.Part(scroll.transform, "scrollSnapContent").transform;
		scroll.AddComponent<ScrollSnap>();
		return scroll;
	}

	/// <summary>
	/// A blank one-unit tile for the challenge previews, which size their cells by its mesh.
	/// </summary>
	static GameObject Tile(string name)
	{
		GameObject tile = Engine.NewPrefab(name);
		tile.AddComponent<MeshFilter>().sharedMesh = Placeholders.UnitMesh();
		tile.AddComponent<MeshRenderer>();
		return tile;
	}
}
