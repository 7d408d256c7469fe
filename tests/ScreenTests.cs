/*
 * Checks the menu screens: the timed splash and video, the booster selection and the coin and
 * diamond shops. Clicks go through Play.Click on the buttons that the last OnGUI drew. Most tests
 * set PlayerPrefs after Play.Load, which clears them, and before the first Engine.Step, so the
 * scene reads the values when it starts. Results are read back from PlayerPrefs, the shown text
 * and Application.loadedLevelName.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void SplashLoadsTheWelcomeSceneAfterItsTime()
	{
		Play.Load("splash");
		Engine.Run(6.45f);
		Assert.Equal("splash", Application.loadedLevelName);
		Engine.Run(0.1f);
		// The splash hands over to Welcome-scene between 6.45 and 6.55 seconds.
		Assert.Equal("Welcome-scene", Application.loadedLevelName);

		Engine.levels["video"] = () => new GameObject("Video").AddComponent<PlayVideo>();
		Play.Load("video");
		Engine.Run(6.95f);
		Assert.Equal("video", Application.loadedLevelName);
		Engine.Run(0.1f);
		// The video hands over between 6.95 and 7.05 seconds.
		Assert.Equal("Welcome-scene", Application.loadedLevelName);
	}

	static void ClickCheck(int booster)
	{
		// Picks the check box of a booster by its position among the buttons whose texture name
		// starts with checkImage; 0 is the red cape, 1 the timer, 2 double score and 3 double
		// coin, as the USE_ keys asserted after the clicks show.
		Play.Click(GUI.drawn.Where(d => d.kind == "Button" && d.texture.name.StartsWith("checkImage")).ElementAt(booster));
	}

	static void OwnAll()
	{
		// Each booster is both unlocked (STATUS_) and owned once (COUNT_), so every box can be
		// checked.
		foreach (string key in new[] { KeyNames.STATUS_POWER_REDCAPE, KeyNames.STATUS_POWER_TIMER, KeyNames.STATUS_POWER_DOUBLESCORE, KeyNames.STATUS_POWER_DOUBLECOIN,
			KeyNames.COUNT_POWER_RED_CAPE, KeyNames.COUNT_POWER_TIMER, KeyNames.COUNT_POWER_DOUBLE_SCORE, KeyNames.COUNT_POWER_DOUBLE_COIN })
			PlayerPrefs.SetInt(key, 1);
	}

	[Fact]
	public void BoosterSelectionChecksAtMostTwoOwnedBoostersAndStartsTheGame()
	{
		// GameState.init shows the banner, and the selection screen must hide it on its first
		// frame.
		GameState.init();
		Assert.True(GameState.bannerView.isShowing);
		Play.Load("select-booster");
		OwnAll();
		Engine.Step();
		Assert.False(GameState.bannerView.isShowing);

		ClickCheck(1);
		ClickCheck(2);
		// Timer and double score are already checked, so the third check, on the red cape, is
		// refused: at most two boosters can be checked.
		ClickCheck(0);
		Assert.Equal(1, PlayerPrefs.GetInt(KeyNames.USE_TIMER));
		Assert.Equal(1, PlayerPrefs.GetInt(KeyNames.USE_DOUBLESCORE));
		Assert.Equal(0, PlayerPrefs.GetInt(KeyNames.USE_REDCAPE));
		ClickCheck(1);
		Assert.Equal(0, PlayerPrefs.GetInt(KeyNames.USE_TIMER));
		// Unchecking the timer frees a slot, so the red cape can now be checked.
		ClickCheck(0);
		Assert.Equal(1, PlayerPrefs.GetInt(KeyNames.USE_REDCAPE));

		Play.Click("buttonOk[1]");
		Assert.Equal("scene-1", Application.loadedLevelName);
	}

	[Fact]
	public void LockedOrUnownedBoosterCannotBeCheckedAndPlusLeadsToTheShop()
	{
		Play.Load("select-booster");
		// The red cape is owned but locked, and the timer is unlocked but not owned, so neither
		// box can be checked.
		PlayerPrefs.SetInt(KeyNames.COUNT_POWER_RED_CAPE, 1);
		PlayerPrefs.SetInt(KeyNames.STATUS_POWER_TIMER, 1);
		Engine.Step();
		ClickCheck(0);
		ClickCheck(1);
		Assert.Equal(0, PlayerPrefs.GetInt(KeyNames.USE_REDCAPE));
		Assert.Equal(0, PlayerPrefs.GetInt(KeyNames.USE_TIMER));

		// The plus button of the timer asks for a purchase, and its OK leads to the shop.
		Play.Click("buttonAdd[1]");
		Engine.Step();
		Assert.True(Play.Shows("Purchase Booster"));
		Play.Click("buttonOk[1]");
		Assert.Equal("shop", Application.loadedLevelName);
	}

	[Fact]
	public void BoosterInfoTellsHowToUnlockTheLockedOnes()
	{
		Play.Load("select-booster");
		Engine.Step();
		Play.Click("info", 0);
		Engine.Step();
		// The locked red cape's info adds the score that unlocks it.
		Assert.True(Play.Shows("Temporary immune to all harm and fly!\n(Achieve " + GameSetting.SCORE_TO_UNLOCK_RED_CAPE + " score to unlock!)"));
		Play.Click("closeImage");
		Engine.Step();
		Assert.False(Play.Shows("Temporary immune"));

		Play.Click("info", 1);
		Engine.Step();
		Assert.True(Play.Shows("Temporary slow"));
		// The timer's info has no unlock line even though PlayerPrefs were cleared.
		Assert.False(Play.Shows("Achieve"));
		// The OK button closes the open info before the next one is opened.
		Play.Click("buttonOk[1]");
		Engine.Step();
		Play.Click("info", 3);
		Engine.Step();
		Assert.True(Play.Shows("(Achieve " + GameSetting.SCORE_TO_UNLOCK_DOUBLE_COIN + " score to unlock!)"));
	}

	[Fact]
	public void BoosterSelectionClosesToWhereItWasOpenedFrom()
	{
		Play.Load("select-booster");
		OwnAll();
		Engine.Step();
		ClickCheck(0);
		Play.Click("closeImage");
		Assert.Equal("Welcome-scene", Application.loadedLevelName);
		// Engine.LoadLevel, unlike Play.Load, does not clear PlayerPrefs here, so the boosters
		// stay owned.
		Engine.LoadLevel("select-booster");
		Engine.Step();
		Play.Click("buttonOk[1]");
		Engine.Step();
		Assert.False(MainGameGUIManager.useRedCape);
		// After closing and coming back, the red cape is no longer used, and its count is unspent.
		Assert.Equal(1, PlayerPrefs.GetInt(KeyNames.COUNT_POWER_RED_CAPE));

		Play.Load("select-booster");
		SelectBoosterScene.fromScene = SelectBoosterScene.FromScene.score_scene;
		ScoreSceneController.fromScene = ScoreSceneController.FromScene.game_over;
		Engine.Step();
		Play.Click("closeImage");
		// Opened from the score scene, the close button goes back there and marks select_booster
		// as the score scene's origin.
		Assert.Equal("score", Application.loadedLevelName);
		Assert.Equal(ScoreSceneController.FromScene.select_booster, ScoreSceneController.fromScene);
	}

	[Fact]
	public void ShopSellsAnUnlockedBoosterForCoinsAndSendsAShortBuyerToTheCoinShop()
	{
		Play.Load("shop");
		PlayerPrefs.SetInt(KeyNames.SUM_COIN, 500);
		PlayerPrefs.SetInt(KeyNames.SUM_DIAMOND, 7);
		PlayerPrefs.SetInt(KeyNames.STATUS_POWER_TIMER, 1);
		Engine.Step();
		Assert.True(Play.Shows("7"));
		// Index 1 is the timer's 300-coin button; buying it takes 500 down to 200 coins.
		Play.Click("  300", 1);
		Assert.Equal(1, PlayerPrefs.GetInt(KeyNames.COUNT_POWER_TIMER));
		Assert.Equal(200, PlayerPrefs.GetInt(KeyNames.SUM_COIN));

		Play.Click("  300", 1);
		Engine.Step();
		Assert.Equal(1, PlayerPrefs.GetInt(KeyNames.COUNT_POWER_TIMER));
		Assert.True(Play.Shows("Not enough coin"));
		// With 200 coins the second buy fails, and while its notice shows, every 300 button is
		// drawn disabled.
		Assert.All(Play.Drawn("  300"), d => Assert.False(d.enabled));
		Assert.Equal("Font/cartoonist_kooky", Play.Drawn("Slow down speed")[0].font.name);
		Play.Click("buttonOk[1]");
		Assert.Equal("shop-coin", Application.loadedLevelName);
	}

	[Fact]
	public void ShopCannotSellALockedRedCapeAndLeadsToTheOtherScreens()
	{
		Play.Load("shop");
		PlayerPrefs.SetInt(KeyNames.SUM_COIN, 1000);
		Engine.Step();
		Assert.True(Play.Shows("Achieve " + GameSetting.SCORE_TO_UNLOCK_RED_CAPE + " score to unlock!"));
		// Clicked through Drawn with no button filter, the locked red cape's price must leave both
		// its count and the 1000 coins alone.
		Play.Click(Play.Drawn("  300")[0]);
		Assert.Equal(0, PlayerPrefs.GetInt(KeyNames.COUNT_POWER_RED_CAPE));
		Assert.Equal(1000, PlayerPrefs.GetInt(KeyNames.SUM_COIN));

		Play.Click("MORE COINS");
		Assert.Equal("shop-coin", Application.loadedLevelName);
		Play.Load("shop");
		Engine.Step();
		Play.Click("MORE DIAMONDS");
		Assert.Equal("shop-diamond", Application.loadedLevelName);
		Play.Load("shop");
		Engine.Step();
		Play.Click("home");
		Assert.Equal("Welcome-scene", Application.loadedLevelName);
	}

	[Fact]
	public void DiamondShopSellsDiamondsForCoinsAndSendsAShortBuyerToTheCoinShop()
	{
		Play.Load("shop-diamond");
		PlayerPrefs.SetInt(KeyNames.SUM_COIN, 600);
		Engine.Step();
		// No label on this screen carries a texture.
		Assert.All(GUI.drawn.Where(d => d.kind == "Label"), d => Assert.Null(d.texture));
		Play.Click("   500");
		Assert.Equal(1, PlayerPrefs.GetInt(KeyNames.SUM_DIAMOND));
		// One diamond costs 500 of the 600 coins, leaving 100, and too few for a second.
		Assert.Equal(100, PlayerPrefs.GetInt(KeyNames.SUM_COIN));

		Play.Click("   500");
		Engine.Step();
		Assert.Equal(1, PlayerPrefs.GetInt(KeyNames.SUM_DIAMOND));
		Assert.True(Play.Shows("Not enough coin"));
		Play.Click("buttonOk[1]");
		Assert.Equal("shop-coin", Application.loadedLevelName);

		Play.Load("shop-diamond");
		Engine.Step();
		Play.Click("back");
		Assert.Equal("shop", Application.loadedLevelName);
	}
}
