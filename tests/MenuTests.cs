// The menus through the example's host, as a player taps them, then their rules.
using UnityEngine;
using Xunit;

public class MenuTests
{
	static UIManager UI { get { return UIManager.UIManagerScript; } }
	static PC Plane(int i) { return PCManager.PCManagerScript.pc[i]; }

	/// <summary>
	/// Runs host commands in the given order; waits advance simulated time.
	/// </summary>
	static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Game.Do(line);
	}

	/// <summary>
	/// Menus are instantiated, so a menu counts as open when its "(Clone)" object is active.
	/// </summary>
	static bool Shows(string menu) { return Game.Active(menu + "(Clone)") != null; }
	static string Label(string name) { return Game.Active(name).GetComponent<UILabel>().text; }

	static void ToMainMenu() { TestHost.Boot(); Do("wait 1"); }
	static void ToSelectPlane() { ToMainMenu(); Do("click 1", "wait 5"); }
	static void ToSelectLevels() { Do("click Confirm", "wait 1"); }
	static void ToLevel()
	{
		ToSelectPlane();
		// Sets IntTeach to the same value Pilot.Start saves under "IntTeach" before the level is
		// chosen.
		UIManager.IntTeach = 2;
		ToSelectLevels();
		Do("click Confirm", "wait 2", "click Start", "wait 1");
	}

	[Fact]
	public void StartLoadsProgressPlaysMusicAndQuitSavesAndExits()
	{
		// Gold is written after the boot and then reloaded by a restart, so 1234 must come from
		// the saved progress.
		TestHost.Boot();
		PlayerPrefs.SetInt("golds", 1234);
		TestHost.Restart();
		Do("wait 1");
		Assert.Equal(1234, (int)UIManager.golds);
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);
		Assert.True(Shows("MainMenu"));
		Assert.True(UI.audio.isPlaying);

		Do("click 2");
		Assert.NotNull(Game.Active("SetGroup"));
		Assert.Null(Game.Active("7"));
		// Button 8 toggles music: the first click stops it and the second starts it again.
		Do("click 8");
		Assert.False(UIManager.playMusic);
		Assert.False(UI.audio.isPlaying);
		Do("click 8");
		Assert.True(UI.audio.isPlaying);

		// Quitting through button 6 ends the host and saves the gold in memory (777), with
		// FirstInstall saved as 0.
		UIManager.golds = 777;
		Do("click 6");
		Assert.True(Host.Ended);
		Assert.Equal(777, PlayerPrefs.GetInt("golds", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("FirstInstall", 1));
	}

	[Fact]
	public void HelpAboutAndAchievementsOpenAndReturn()
	{
		ToMainMenu();
		Do("click 5", "wait 1");
		Assert.Equal(UIManager.UISTATE.Help, UI.uiState);
		Do("click Return", "wait 1");
		Assert.True(Shows("MainMenu"));

		Do("click 4", "wait 1");
		Assert.Contains("stand-in", Label("AboutText"));
		Do("key Escape", "wait 1");
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);

		// With achievements 1 and 6 set, page one stars 1 but not 0. Next shows a page where 6 is
		// starred and 5 shows its coin.
		UIManager.GameAchievement[1] = 1;
		UIManager.GameAchievement[6] = 1;
		Do("click 3", "wait 1");
		Assert.True(Game.Active("Achievement1").transform.FindChild("Star").GetComponent<UISprite>().enabled);
		Assert.False(Game.Active("Achievement0").transform.FindChild("Star").GetComponent<UISprite>().enabled);
		Do("click Next", "wait 1");
		Assert.Null(Game.Active("Page0"));
		Assert.True(Game.Active("Achievement6").transform.FindChild("Star").GetComponent<UISprite>().enabled);
		Assert.True(Game.Active("Achievement5").transform.FindChild("Coin").gameObject.activeSelf);
		Do("click Return", "wait 1");
		Assert.True(Shows("MainMenu"));
	}

	[Fact]
	public void SelectPlaneBuysWithGoldRefusedChargesUpgradesAndGift()
	{
		ToMainMenu();
		// With 50000 gold the gift offer shows. Buying it makes a charge of 6 that is refused, so
		// plane 1 stays locked.
		UIManager.golds = 50000;
		Do("click 1", "wait 5");
		Assert.Equal("50000", Label("coinsLabel"));
		Assert.NotNull(Game.Active("NewHandGift"));
		Assert.Null(Game.Active("HintArrowsL"));
		Do("click NewHandGift", "click BuyGift", "wait 0.5");
		Assert.Equal(6, PaymentJoy.LastCharge);
		Assert.Equal(0, (int)UIManager.planeUnlock[1]);
		Do("click CloseGiftPlane");
		Assert.Null(Game.Active("NewHandGiftPlane"));

		Do("click HintArrowsR", "wait 1.5");
		// Plane 1 costs 45000, leaving 50000 − 45000 = 5000, and the gift offer closes once it is
		// bought.
		Assert.Equal("45000", Label("planePrice"));
		Do("click Buy");
		Assert.Equal(1, (int)UIManager.planeUnlock[1]);
		Assert.Equal(5000, (int)UIManager.golds);
		Assert.Null(Game.Active("NewHandGift"));

		// Each step here asks for a charge (8, 1, 5, then 9), and each one is refused. Gold stays
		// at 5000, plane 2's fire stays at 0 and plane 3 stays locked.
		Do("click HintArrowsR", "wait 1.5", "click Buy");
		Assert.Equal(8, PaymentJoy.LastCharge);
		Do("click Coins", "wait 0.5");
		Assert.Equal(1, PaymentJoy.LastCharge);
		Do("click PowerfulUpgrade", "wait 0.5");
		Assert.Equal(5, PaymentJoy.LastCharge);
		Assert.Equal(0, (int)UIManager.planeUnlock[2]);
		Assert.Equal(5000, (int)UIManager.golds);
		Assert.Equal(0, Plane(2).fireAtt);
		Do("click HintArrowsR", "wait 1.5", "click Confirm", "wait 0.5");
		Assert.Equal(9, PaymentJoy.LastCharge);
		Assert.Equal(0, (int)UIManager.planeUnlock[3]);
		Assert.Equal(UIManager.UISTATE.SelectPlane, UI.uiState);

		// On the owned plane 1, Buy opens the upgrade focus. The first fire upgrade takes 5000 to
		// 2000. The second asks for a charge of 1 instead, which is refused, so fire stays at 1.
		Do("click HintArrowsL", "wait 1.5", "click HintArrowsL", "wait 1.5", "click Buy");
		Assert.Equal("UpAtt", UIManager.UIFocus);
		Assert.Null(Game.Active("HintArrowsR"));
		Do("click UpCommon1");
		Assert.Equal(1, Plane(1).fireAtt);
		Assert.Equal(2000, (int)UIManager.golds);
		Do("click UpCommon1", "wait 0.5");
		Assert.Equal(1, PaymentJoy.LastCharge);
		Assert.Equal(1, Plane(1).fireAtt);
		Do("click Return1");
		Assert.Equal("selectPlane", UIManager.UIFocus);

		Do("click GetCoins");
		// The first gift adds 100: 2000 to 2100.
		Assert.Equal(2100, (int)UIManager.golds);
		Assert.Contains("100", UIManager.MessageString);
		Assert.Null(Game.Active("GetCoins"));
		// Past the three first gifts, once the next wait would pass an hour: 20000 gold and the hour's cap, no more.
		UIManager.getGiftIndex = 3;
		UIManager.getGiftTime = new int[] { 1200, 1200, 1200 };
		UIManager.giftTime = 0;
		Do("wait 0.1", "click GetCoins");
		// 2100 + 20000 = 22100, and the wait until the next gift is held at 3599.
		Assert.Equal(22100, (int)UIManager.golds);
		Assert.Equal(3599, UIManager.giftTime);
		Do("click Return", "wait 2");
		Assert.True(Shows("MainMenu"));
		Assert.False(Shows("Gift"));
		Assert.Equal(1, PlayerPrefs.GetInt("planeUnlock1", 0));
	}

	[Fact]
	public void SelectLevelBrowsesLocksMissionsRankingAndModes()
	{
		ToSelectPlane();
		// Marking level 0's mission 1 as done lights dot 1 and leaves dot 0 dark.
		UIManager.LevelMissionList[0, 1] = 1;
		ToSelectLevels();
		Assert.Equal(UIManager.UISTATE.SelectLevels, UI.uiState);
		Assert.Null(Game.Active("SelectPlane(Clone)"));
		Assert.Equal("最高连击超过1000", Label("mission0"));
		Assert.Equal("lightPoint", Game.Active("MissionDot1").GetComponent<UISprite>().spriteName);
		Assert.Equal("blackPoint", Game.Active("MissionDot0").GetComponent<UISprite>().spriteName);

		// Dragging by -20 moves to level 1, which is locked, so Confirm is hidden. Normal is
		// refused (facility stays 1) and so is Hard, each with its own message, until
		// FacilityValue reaches 3.
		Do("drag DragChooseLevel -20", "wait 1");
		Assert.Equal(1, UIManager.curLevelID);
		Assert.Equal("无伤通关", Label("mission1"));
		Assert.Null(Game.Active("Confirm"));
		Do("click Normal");
		Assert.Equal(1, UIManager.gameFacilityValue);
		Assert.Equal("第八关简单难度通\n关后开启", UIManager.MessageString);
		Do("click Hard");
		Assert.Equal("第八关普通难度通\n关后开启", UIManager.MessageString);
		UIManager.FacilityValue = 3;
		Do("click Hard");
		Assert.Equal("Light", Game.Active("Hard").GetComponent<UISprite>().spriteName);
		Assert.Equal("Dark", Game.Active("Normal").GetComponent<UISprite>().spriteName);

		Do("click Return", "wait 1");
		Assert.Equal(UIManager.UISTATE.SelectPlane, UI.uiState);
		Assert.True(Shows("SelectPlane"));
		// With levels 1 to 8 unlocked, the level screen opens on 8, the endless ranking, without
		// difficulty buttons. 3725 s is 1 h 2 min 5 s, shown as 01:02:05.
		for (int i = 1; i <= 8; i++)
			UIManager.levelUnlock[i] = 1;
		UIManager.EndlessRank[0] = 3725;
		Do("wait 1.5");
		ToSelectLevels();
		Assert.Equal(8, UIManager.curLevelID);
		Assert.Equal("无尽排名", Label("levelName"));
		Assert.Equal("第一名   01:02:05", Label("mission0"));
		Assert.Null(Game.Active("Facility"));
		Do("click Confirm", "wait 2");
		Assert.Equal(UIManager.UISTATE.Loading, UI.uiState);
	}

	[Fact]
	public void LoadingLoadsTheLevelOffersThePlaneAndStartsPlay()
	{
		ToSelectPlane();
		for (int i = 1; i <= 3; i++)
			UIManager.levelUnlock[i] = 1;
		ToSelectLevels();
		// Start is not yet shown 0.5 s after Confirm but is by 2 s. Meanwhile time stands at 0,
		// and buying plane 3 asks for a charge of 9 that is refused.
		Do("click Confirm", "wait 0.5");
		Assert.Null(Game.Active("Start"));
		Do("wait 1.5");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Control"));
		Do("click Buy", "wait 0.5");
		Assert.Equal(9, PaymentJoy.LastCharge);
		Assert.Equal(0, (int)UIManager.planeUnlock[3]);

		// Start resumes time at 1 and spawns the plane, with two lives shown.
		Do("click Start", "wait 0.5");
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shows("GameRun"));
		Assert.NotNull(PCManager.PCManagerScript.pcObj);
		Assert.Equal("X2", Label("lifeLabel"));
	}

	[Fact]
	public void PauseContinuesTogglesSettingsRestartsAndReturns()
	{
		ToLevel();
		// Escape pauses at time scale 0 and Continue resumes at 1.
		Do("key Escape");
		Assert.Equal(UIManager.UISTATE.GamePause, UI.uiState);
		Assert.Equal(0f, Time.timeScale);
		Do("click Continue");
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		Assert.Equal(1f, Time.timeScale);

		// Vibrate turns off from the pause menu. In the settings, music reads off, and On turns it
		// back on and shows the pause menu again.
		Do("click Pause", "click Vibrate");
		Assert.False(UIManager.playVibrate);
		Do("click Setting", "wait 0.5");
		Assert.False(UIManager.playMusic);
		Assert.Equal(UIManager.UISTATE.GameSetting, UI.uiState);
		Do("click On", "wait 0.5");
		Assert.True(UIManager.playMusic);
		Assert.True(Shows("GamePause"));

		// Restart goes back to play with the pause menu closed. Return leaves for plane select and
		// removes the Control object.
		Do("click Restart", "wait 0.5");
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		Assert.False(Shows("GamePause"));
		Do("click Pause", "click Return", "wait 1");
		Assert.Equal(UIManager.UISTATE.SelectPlane, UI.uiState);
		Assert.False(Shows("GameRun"));
		Assert.Null(GameObject.FindGameObjectWithTag("Control"));
	}

	[Fact]
	public void WonLevelGivesStarsMissionsNextLevelAndBanksGold()
	{
		ToLevel();
		// The win spawns one text effect. The results are set after 7.5 s and read by 8.5 s: score
		// 5000, gold 300, combo 1200 and 3 of enemy 0 give 2 stars, unlock level 1, mark mission 0
		// only, and bank the gold and score.
		UI.GameOver(UIManager.UISTATE.GameWin);
		Assert.Equal(1, UI.texEffectsParent.childCount);
		Do("wait 7.5");
		UIManager.scoreTemp = 5000;
		UIManager.goldsTemp = 300;
		UIManager.MaxComboPoint = 1200;
		UIManager.enemyNum[0] = 3;
		Do("wait 1");
		Assert.Equal(UIManager.UISTATE.GameWin, UI.uiState);
		Assert.Equal(2, UIManager.LevelStars[0]);
		Assert.Equal(1, (int)UIManager.levelUnlock[1]);
		Assert.Equal(1, UIManager.LevelMissionList[0, 0]);
		Assert.Equal(0, UIManager.LevelMissionList[0, 1]);
		Assert.Equal(300, (int)UIManager.golds);
		Assert.Equal(5000, UIManager.score);
		// Three seconds later the won screen shows one star and the results, and the stars and
		// mission are already saved.
		Do("wait 3");
		Assert.NotNull(Game.Active("WinStar1"));
		Assert.Null(Game.Active("WinStar2"));
		Assert.Equal("5000", Label("curScore"));
		Assert.Equal("3", Label("enemy0"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelStars0", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("Level0Mission0", 0));

		Do("click Next", "wait 1");
		Assert.Equal(UIManager.UISTATE.SelectPlane, UI.uiState);
		Assert.False(Shows("GameWin"));
	}

	[Fact]
	public void WonScreenReturnsToTheMainMenu()
	{
		ToLevel();
		UI.GameOver(UIManager.UISTATE.GameWin);
		// After 11 s, Return goes to the main menu, removes play and leaves level 1's unlock
		// saved.
		Do("wait 11", "click Return", "wait 1");
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);
		Assert.False(Shows("GameRun"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("UIAnimaTag"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelUnlock1", 0));
	}

	[Fact]
	public void LostScreenCountsRefusesResurgenceOpensUpgradesAndReturns()
	{
		ToLevel();
		// After 4.5 s the lost screen is up with time at 0. Resurgence asks for a charge of 12,
		// which is refused, and the countdown keeps running below 9.
		UI.GameOver(UIManager.UISTATE.GameFail);
		Do("wait 4.5");
		Assert.Equal(UIManager.UISTATE.GameFail, UI.uiState);
		Assert.Equal(0f, Time.timeScale);
		Do("wait 1");
		Do("click Resurgence", "wait 1");
		Assert.Equal(12, PaymentJoy.LastCharge);
		Assert.True(int.Parse(Label("timer").Trim()) < 9);

		// Up opens plane select in upgrade focus over the lost screen, and Return1 goes back to
		// it.
		Do("click Up", "wait 0.5");
		Assert.Equal("UpAtt", UIManager.UIFocus);
		Assert.True(Shows("SelectPlane"));
		Do("click Return1", "wait 1");
		Assert.True(Shows("GameFail"));
		Do("click Return", "wait 1");
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);
		Assert.False(Shows("GameRun"));
		Assert.Null(GameObject.FindGameObjectWithTag("Control"));
		Do("click 1", "wait 5");
		Assert.True(Shows("SelectPlane"));
		Assert.NotNull(Game.Active("HintArrowsR"));
	}

	[Fact]
	public void AchievementPaysOnceAndProgressSurvivesARestart()
	{
		ToSelectPlane();
		// Unlocking level 8 earns achievement 1, which pays 1000 on the level screen. Reopening
		// that screen pays nothing more, and quitting saves it, so a restart restores gold,
		// achievement and unlock.
		UIManager.levelUnlock[8] = 1;
		ToSelectLevels();
		Assert.Equal(1000, (int)UIManager.golds);
		Assert.Equal("恭喜获得救世主成就，获得1000金币", UIManager.MessageString);
		Do("click Return", "wait 1.5");
		ToSelectLevels();
		Assert.Equal(1000, (int)UIManager.golds);
		Do("click Return", "wait 1.5", "click Return", "wait 2", "click 6");
		Assert.True(Host.Ended);

		TestHost.Restart();
		Do("wait 1");
		Assert.Equal(1000, (int)UIManager.golds);
		Assert.Equal(1, UIManager.GameAchievement[1]);
		Assert.Equal(1, (int)UIManager.levelUnlock[8]);
	}

	[Fact]
	public void LessGoldRefusesWhenShort()
	{
		ToMainMenu();
		// Short by 1, the spend is refused and the gold is kept. The exact amount succeeds and
		// leaves 0.
		UIManager.golds = 100;
		Assert.False(UIManager.LessGold(101));
		Assert.Equal(100, (int)UIManager.golds);
		Assert.True(UIManager.LessGold(100));
		Assert.Equal(0, (int)UIManager.golds);
	}

	// Opens the won screen of that level over the given results; returns its four mission marks.
	static int[] Missions(int level, int score, int combo, int hurt, int facility, params int[] enemies)
	{
		// Sets the results, clears the level's four marks and opens the won menu directly, so one
		// frame evaluates the missions. Destroying the menu and stepping again closes it before
		// the next call. The enemy counts fill enemyNum in order, and slots up to 6 are set to 0.
		UIManager.curLevelID = level;
		UIManager.scoreTemp = score;
		UIManager.MaxComboPoint = combo;
		UIManager.HurtNumber = hurt;
		UIManager.gameFacilityValue = facility;
		for (int i = 0; i < 6; i++)
			UIManager.enemyNum[i] = i < enemies.Length ? enemies[i] : 0;
		for (int j = 0; j < 4; j++)
			UIManager.LevelMissionList[level, j] = 0;
		UI.UpdateMenu(UIManager.UISTATE.GameWin);
		Host.Step(Game.Frame);
		Object.Destroy(UI.currentMenu[(int)UIManager.UISTATE.GameWin].menu.gameObject);
		Host.Step(Game.Frame);
		return new int[] { UIManager.LevelMissionList[level, 0], UIManager.LevelMissionList[level, 1], UIManager.LevelMissionList[level, 2], UIManager.LevelMissionList[level, 3] };
	}

	[Fact]
	public void WonScreenChecksEachMissionType()
	{
		ToMainMenu();
		// Level 0: score 8001 and combo 1001 on facility 1 meet marks 0 and 1, while score 1999
		// and combo 1000 on facility 2 meet only 2 and 3. Combo 1001 passes where 1000 fails.
		Assert.Equal(new[] { 1, 1, 0, 0 }, Missions(0, 8001, 1001, 0, 1));
		Assert.Equal(new[] { 0, 0, 1, 1 }, Missions(0, 1999, 1000, 0, 2));
		// Level 1: 50 and 30 enemies with no hurt meet marks 1 and 2. One hurt and 29 of the
		// second enemy meet none.
		Assert.Equal(new[] { 0, 1, 1, 0 }, Missions(1, 0, 0, 0, 1, 50, 30));
		Assert.Equal(new[] { 0, 0, 0, 0 }, Missions(1, 0, 0, 1, 1, 50, 29));
		Assert.Equal(new[] { 0, 0, 1, 0 }, Missions(2, 0, 0, 0, 1, 0, 0, MainScene.AllLandUnits - 3, 3));
		Assert.Equal(new[] { 0, 0, 1, 0 }, Missions(3, 0, 0, 5, 1, 0, MainScene.AllLargeAircraft));
		// Level 4 meets mark 2 with a fourth enemy count of 0 and loses it with 1.
		Assert.Equal(new[] { 0, 0, 1, 0 }, Missions(4, 0, 0, 0, 1, 0, 0, 0, 0));
		Assert.Equal(new[] { 0, 0, 0, 0 }, Missions(4, 0, 0, 0, 1, 0, 0, 0, 1));
		Assert.Equal(new[] { 0, 1, 1, 1 }, Missions(5, 10001, 0, 0, 2, 0, 0, 30, 6));
		Assert.Equal(new[] { 0, 0, 1, 0 }, Missions(6, 0, 0, 1, 1, 0, 0, 0, 0, MainScene.AllBoats));
	}

	[Fact]
	public void HarderModesOpenAfterTheEighthLevelInTurn()
	{
		ToSelectPlane();
		ToSelectLevels();
		// Before level 8 is won, Hard is refused at facility 1. Winning level index 7 on facility
		// 1 raises FacilityValue to 2, which opens Normal but not Hard. Winning it again on
		// facility 2 raises FacilityValue to 3 and opens Hard.
		Do("click Hard");
		Assert.Equal(1, UIManager.gameFacilityValue);
		UIManager.curLevelID = 7;
		UIManager.gameFacilityValue = 1;
		UI.UpdateMenu(UIManager.UISTATE.GameWin);
		Do("wait 0.1");
		Assert.Equal(2, UIManager.FacilityValue);
		Object.Destroy(UI.currentMenu[(int)UIManager.UISTATE.GameWin].menu.gameObject);
		UIManager.curLevelID = 0;
		Do("wait 0.1", "click Normal");
		Assert.Equal(2, UIManager.gameFacilityValue);
		Assert.Equal("light", Game.Active("Normal").GetComponent<UISprite>().spriteName.ToLower());
		Do("click Hard");
		Assert.Equal(2, UIManager.gameFacilityValue);
		Assert.Equal("第八关普通难度通\n关后开启", UIManager.MessageString);
		UIManager.curLevelID = 7;
		UI.UpdateMenu(UIManager.UISTATE.GameWin);
		Do("wait 0.1");
		Assert.Equal(3, UIManager.FacilityValue);
		Object.Destroy(UI.currentMenu[(int)UIManager.UISTATE.GameWin].menu.gameObject);
		UIManager.curLevelID = 0;
		Do("wait 0.1", "click Hard");
		Assert.Equal(3, UIManager.gameFacilityValue);
	}

	[Fact]
	public void LostCountEndsInThePlaneSelectAndRanksTheEndlessRun()
	{
		ToLevel();
		UIManager.curLevelID = 8;
		// With the run start moved 250 s back, the endless result of 250 goes between 300 and 200.
		// 100 moves down, 0 drops off, and 250 is saved as EndlessRank1. The lost count then ends
		// in plane select with the fail flag cleared.
		UIManager.EndlessRank = new int[] { 300, 200, 100, 0 };
		UI.GameOver(UIManager.UISTATE.GameFail);
		Do("wait 5");
		UIManager.GameRunStartTime = Time.time - 250;
		Do("wait 11");
		Assert.Equal(UIManager.UISTATE.SelectPlane, UI.uiState);
		Assert.False(Shows("GameRun"));
		Assert.False(UIManager.isGameFail);
		Assert.Equal(new[] { 300, 250, 200, 100 }, UIManager.EndlessRank);
		Assert.Equal(250, PlayerPrefs.GetInt("EndlessRank1", 0));
	}

	[Fact]
	public void SavedDataComesBackAfterARestart()
	{
		ToMainMenu();
		UIManager.golds = 4321;
		UIManager.score = 99;
		UIManager.planeUnlock[2] = 1;
		UIManager.levelUnlock[3] = 1;
		UIManager.LevelStars[2] = 3;
		UIManager.LevelMissionList[2, 3] = 1;
		UIManager.EndlessRank[0] = 42;
		UIManager.skillNum[0] = 7;
		UIManager.GameAchievement[5] = 1;
		UIManager.FacilityValue = 3;
		PCManager.life = 4;
		PCManager.PCManagerScript.currentPC = 2;
		Plane(2).fireAtt = 3;
		Plane(2).buyPreFire = 1;
		// SaveData writes everything set above. After the restart each value comes back, and
		// current plane 2 returns as LastSelectPlanePlusOne 3 (2 + 1).
		UI.SaveData();

		TestHost.Restart();
		Do("wait 1");
		Assert.Equal(4321, (int)UIManager.golds);
		Assert.Equal(99, UIManager.score);
		Assert.Equal(1, (int)UIManager.planeUnlock[2]);
		Assert.Equal(1, (int)UIManager.levelUnlock[3]);
		Assert.Equal(3, UIManager.LevelStars[2]);
		Assert.Equal(1, UIManager.LevelMissionList[2, 3]);
		Assert.Equal(42, UIManager.EndlessRank[0]);
		Assert.Equal(7, (int)UIManager.skillNum[0]);
		Assert.Equal(1, UIManager.GameAchievement[5]);
		Assert.Equal(3, UIManager.FacilityValue);
		Assert.Equal(4, (int)PCManager.life);
		Assert.Equal(3, UIManager.LastSelectPlanePlusOne);
		Assert.Equal(3, Plane(2).fireAtt);
		Assert.Equal(1, Plane(2).buyPreFire);
		Assert.Equal(0, UIManager.intFirstInstall);
	}
}
