// The game's other jobs, played through the host: tutorial, notifications, options, rate me,
// advent, event, party, hulk, save/load, text, analytics, debug menu, scenery, tall screens, skins
// and the VR cursor.
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TState = TutorialController.TutorialState;

namespace Tests
{
	/// <summary>
	/// Each test starts from a fresh game. Some change static host state (notifications, Facebook
	/// events, opened URLs), or restart on the same prefs folder to check what was saved.
	/// </summary>
	public class MoreJobsTests : GameTest
	{
		/// <summary>
		/// The tutorial step the game is at now.
		/// </summary>
		private TState Step
		{
			get { return Game.tutorialController.tutorialState; }
		}

		/// <summary>
		/// The debug menu opens through options, then credits, then cheats.
		/// </summary>
		private void OpenDebugMenu()
		{
			Play("press OptionsButton", "press CreditsButton", "press CheatsButton");
		}

		/// <summary>
		/// Makes the daily reward of the given index due (as if its day had come), then claims it.
		/// </summary>
		private void ClaimDailyReward(int day)
		{
			// The reward index is set and its due time put one minute in the past. One frame runs
			// before the egg screen is opened and the reward claimed.
			Game.eggDataController.dailyRewardCurrentDay = day;
			Game.eggDataController.nextDailyRewardDateTime = DateTime.Now.AddMinutes(-1);
			host.Frames(1);
			Play("press EggButton", "press Claim");
		}

		[Fact]
		public void TutorialStepsAdvanceInOrderAndTheLabWaitsForItsStep()
		{
			// Four taps leave the tutorial at ShovelOpened, and the fifth moves it to GoopStart.
			// At that step the lab button is expected not to open the lab.
			Play("press Tapper", "press Tapper", "press Tapper", "press Tapper");
			Assert.Equal(TState.ShovelOpened, Step);
			Play("press Tapper");
			Assert.Equal(TState.GoopStart, Step);
			Play("press LabButton");
			Assert.False(host.Find("LabScreen").activeSelf);

			// Holding the beaker for 1.5 seconds should move the tutorial on to OpenResearch.
			Play("hold Beaker", "wait 1.5", "release Beaker");
			Assert.Equal(TState.OpenResearch, Step);
			Play("press LabButton");
			Assert.Equal(TState.ClickResearch, Step);
			// Saved with the lab open, the game starts again at the step that opens it.
			Restart();
			Assert.Equal(TState.OpenResearch, Step);
			Play("press LabButton");
			Assert.Equal(TState.ClickResearch, Step);
			// At ClickResearch, the close button is expected not to close the lab: it is still
			// opening.
			Play("press LabScreen/Close");
			Assert.True(Game.labScreen.opening);
			Play("press Research_pumperOn");
			Assert.Equal(TState.CloseResearch, Step);
			Assert.Equal(1, host.Find<ResearchItem>("Research_pumperOn").Level);
			Play("press LabScreen/Close", "wait 1.5");
			Assert.Equal(TState.WantNotfications, Step);

			// Each popup closed here is expected to move the tutorial one step on: notifications,
			// egg screen, achievements, then the wolves button ends it and hides the tutorial
			// object.
			Play("press NotificationsPopup/Accept", "wait 2");
			Assert.Equal(TState.CloseEggScreen, Step);
			Play("press EggScreen/Close", "wait 2");
			Assert.Equal(TState.ExplainAchievements, Step);
			Play("press AchievementsScreen/Close", "wait 1.5");
			Assert.Equal(TState.WatchAd, Step);
			Play("press WolvesButton");
			Assert.Equal(TState.Ended, Step);
			Assert.False(host.Find("Tutorial").activeSelf);
		}

		[Fact]
		public void OptInIsStoredAndPausingSchedulesTheReminders()
		{
			// Scheduled is static, so it is cleared first. Before the player opts in, pausing
			// should schedule nothing.
			NotificationManager.Scheduled.Clear();
			Play("pause", "resume");
			Assert.Empty(NotificationManager.Scheduled);

			// After opting in, a pause is expected to schedule ids 0 to 4 and 10, id 0 one day
			// ahead and id 4 seven days ahead.
			Play("press NotificationsButton", "press NotificationsPopup/Accept", "pause");
			Assert.Equal(1, Game.notificationStatus);
			Assert.Equal(1, PlayerPrefs.GetInt("notificationStatus"));
			Assert.Equal(new[] { 0, 1, 2, 3, 4 }, NotificationManager.Scheduled.Keys.Take(5));
			Assert.Contains(10, NotificationManager.Scheduled.Keys);
			Assert.Equal(1, NotificationManager.Scheduled[0].Delay.TotalDays, 2);
			Assert.Equal(7, NotificationManager.Scheduled[4].Delay.TotalDays, 2);
			Assert.Equal("Zombie Labs", NotificationManager.Scheduled[0].Title);
			Play("resume");

			OpenDebugMenu();
			// The debug menu's cancel button should empty the schedule again.
			Play("press CancelAllReminders");
			Assert.Empty(NotificationManager.Scheduled);
		}

		[Fact]
		public void OptionsMuteIsRestoredCreditsShowTheVersionAndSignInToggles()
		{
			Play("press OptionsButton", "press SoundButton");
			Assert.True(Game.soundManager.isMuted);
			Assert.True(host.Find<AudioSource>("MusicSource").mute);
			Assert.True(host.Find<AudioSource>("SfxSource").mute);

			Assert.Empty(host.Errors);
			// The mute is expected to survive the restart, so it must be saved in the prefs
			// folder.
			Restart();
			Assert.True(Game.soundManager.isMuted);
			Assert.True(host.Find<AudioSource>("MusicSource").mute);

			Play("press OptionsButton", "press CreditsButton");
			// The credits show the data version followed by the save's A/B test group.
			Assert.Equal("Data version: 1.1." + Game.saveLoadDC.aBTestGroup, host.Find<Text>("CreditsScreen/DataVersion").text);

			// Each press of the sign-in button flips the connection, and the label reads "Sign in"
			// again after signing out.
			Play("press GPServicesButton");
			Assert.Equal("Sign in", host.Find<Text>("SignInButton/SignInLabel").text);
			Play("press SignInButton");
			Assert.True(GooglePlayConnection.Instance.IsConnected);
			Play("press SignInButton");
			Assert.False(GooglePlayConnection.Instance.IsConnected);
			Assert.Equal("Sign in", host.Find<Text>("SignInButton/SignInLabel").text);
		}

		[Fact]
		public void RateMeAsksTwiceAndYesOpensTheStorePage()
		{
			OpenDebugMenu();
			// Clearing the prefs brings up the rate popup. The first yes changes its question, and
			// the second yes opens the store page and removes the popup.
			Play("press ClearPlayerPrefs", "press RateMePopup/Yes");
			Assert.Equal("Great! Would you rate us on the store?", host.Find<Text>("RateMePopup/Body").text);
			Assert.Empty(EngineHost.OpenedUrls);
			Play("press RateMePopup/Yes");
			Assert.Equal(new[] { "market://details?id=com.example.zombiegame" }, EngineHost.OpenedUrls);
			Assert.Null(host.Find("Popups/RateMePopup"));

			// Two noes should close the popup without opening anything, so only the earlier URL
			// stays recorded.
			Play("press ClearPlayerPrefs", "press RateMePopup/No", "press RateMePopup/No");
			Assert.Null(host.Find("Popups/RateMePopup"));
			Assert.Single(EngineHost.OpenedUrls);
		}

		[Fact]
		public void AdventDoorsOpenOnlyUpToTodayInDecember()
		{
			Play("press Pod0", "press RebuildPodPopup/Yes", "press AdventButton");
			Button[] doors = Enumerable.Range(1, 24).Select(i => host.Find<Button>("XMasPopup/Door" + i)).ToArray();
			// The result depends on today's date: outside December no door may be pressed, nothing
			// is recorded as opened, and the test ends here.
			if (DateTime.Now.Month != 12)
			{
				Assert.All(doors, d => Assert.False(d.interactable));
				Assert.DoesNotContain(true, Game.saveLoadDC.adventCalendarOpened);
				return;
			}

			int today = DateTime.Now.Day;
			// Each door's number is its name after "Door", so "Door12" gives 12, and a door is
			// pressable only if that number is at most today's day.
			Assert.All(doors, d => Assert.Equal(int.Parse(d.name.Substring(4)) <= today, d.interactable));
			double perSec = Game.allLevelControllers[0].GetBrainsPerSec();
			Play("press Door1", "wait 2.5");
			// Door 1 is expected to double the first pod's rate after 2.5 seconds and to show the
			// reward popup.
			Assert.Equal(2 * perSec, Game.allLevelControllers[0].GetBrainsPerSec(), 6);
			Assert.True(host.Find("XMasPopup/RewardPopup").activeSelf);

			double skulls = Skulls;
			Play("press CloseReward");
			// Door 3 can only be tried from the third of December, and should give five skulls.
			if (today >= 3)
			{
				Play("press Door3", "wait 2.5");
				Assert.Equal(skulls + 5, Skulls);
			}

			Play("press XMasPopup/Close", "wait 1.5", "press AdventButton");
			Assert.False(host.Find<Button>("XMasPopup/Door1").interactable);
			// Once opened, door 1 stays disabled after the calendar is reopened, with its window
			// turned to 270 degrees.
			Assert.Equal(270, host.Find("Door1/Window").transform.localEulerAngles.y, 1);
		}

		[Fact]
		public void EndedEventShowsItsTimeAndSellsTheChestOnlyForEnoughSkulls()
		{
			Play("press EventButton");
			// The event is over, so the hours and minutes left may be negative.
			Assert.Matches(@"^-?\d+h -?\d+m$", host.Find<Text>("EventScreen/TimeLeft").text);
			Assert.Equal("The event is over. Thanks for playing!", host.Find<Text>("EventScreen/Description").text);
			Assert.False(host.Find<Button>("EventScreen/BuySkulls").interactable);
			Assert.False(host.Find<Button>("EventScreen/BuyCandy").interactable);

			Game.currencyController.AddCurrency(110, CurrencyController.CurrencyType.Skulls, false);
			host.Find<EventScreenPopup>("EventScreen").PressHCButton();
			host.Find<EventScreenPopup>("EventScreen").PressHCButton();
			// Two presses with 110 skulls end at 110 - 50 + 15 = 75: the price of 50 is taken once
			// and 15 skulls come back, with the chest summary shown.
			Assert.Equal(110 - 50 + 15, Skulls);
			Assert.True(host.Find("ChestSummary").activeSelf);

			// Taking 50 more leaves 25, below the price. The press is then expected to charge
			// nothing and switch to the boosts screen.
			Game.currencyController.AddCurrency(-50, CurrencyController.CurrencyType.Skulls, false);
			Play("press ChestSummary/Close", "wait 1.5", "press EventButton");
			host.Find<EventScreenPopup>("EventScreen").PressHCButton();
			host.Frames(1);
			Assert.Equal(25, Skulls);
			Assert.IsType<BoostsScreen>(Game.uIScreenManager.currentScreen);
		}

		[Fact]
		public void PartyTimeFromTheDailyRewardDoublesTapsForItsTime()
		{
			// The reward at index 4 gives party time. Accepting it starts bonus mode and moves the
			// daily index to 5.
			ClaimDailyReward(4);
			Play("press PartyTimePopup/Accept");
			Assert.True(Game.bonusModeActive);
			Assert.Equal(5, Game.eggDataController.dailyRewardCurrentDay);

			double before = Brains;
			Play("press Tapper");
			// A tap during party time is expected to add 2 or 4 brains.
			Assert.Contains(Brains - before, new double[] { 2, 4 });

			// Party time ends into the wolves' ad mode and its music.
			Play("press WolvesButton");
			// Waiting one second past the party timer should end bonus mode and set the music
			// pitch to 1.2.
			Play("wait " + (Game.researchController.partyTimeTimer + 1));
			Assert.False(Game.bonusModeActive);
			Assert.Equal(1.2f, host.Find<AudioSource>("MusicSource").pitch);
		}

		[Fact]
		public void HulkFromTheDailyRewardWalksInSmashesForBrainsAndWalksOff()
		{
			GameObject hulk = host.Find("Hulk");
			Assert.False(hulk.activeSelf);
			// The reward at index 2 brings the hulk. After one second it should be active with x
			// between -600 and -300.
			ClaimDailyReward(2);
			Play("press DailyRewardPopup/Dismiss", "wait 1");
			Assert.True(hulk.activeSelf);
			Assert.InRange(hulk.transform.localPosition.x, -600, -300);

			// After eight more seconds it should stand between -250 and -200, with 52 to 55
			// brains. After sixteen more it should be inactive at x -700, with 54 to 56.
			Play("wait 8");
			Assert.InRange(hulk.transform.localPosition.x, -250, -200);
			Assert.InRange(Brains, 52, 55);

			Play("wait 16");
			Assert.False(hulk.activeSelf);
			Assert.Equal(-700, hulk.transform.localPosition.x, 1);
			Assert.InRange(Brains, 54, 56);
		}

		[Fact]
		public void EverySavedValueComesBackAfterARestart()
		{
			// Many values are set before quitting, so that each check after the restart reads one
			// saved value back.
			Game.tutorialController.tutorialState = TState.Ended;
			Game.currencyController.LoadCurrency(1e6, 1e6, 1e6, 0, 3);
			Game.boostsController.GrantBoost("x2");
			Game.chestController.RewardRandomChest();
			Play("press Pod0", "press RebuildPodPopup/Yes", "press Tapper", "press Tapper",
				"press LabButton", "press Research_pumperOn", "press LabScreen/Close",
				"press NotificationsButton", "press NotificationsPopup/Accept", "wait 1.5");
			ClaimDailyReward(1);
			Play("press DailyRewardPopup/Dismiss");

			double brains = Brains;
			ChestBase chest = Game.chestController.chestSlots[0].associatedChestBase;
			ChestBase.ChestRarity rarity = chest.chestRarity;
			int group = Game.saveLoadDC.aBTestGroup;
			double perSec = Game.GetPerSecOfAllLevels();
			Assert.Empty(host.Errors);
			Restart();

			// The balance may grow by up to 100 brains over the restart, but never shrink.
			Assert.InRange(Brains, brains, brains + 100);
			Assert.Equal(5, Skulls);
			Assert.Equal(3, Game.currencyController.GetTotalResetMultiplier());
			Assert.Equal(1, Game.allLevelControllers[0].GetPodLevel());
			Assert.Equal(1, host.Find<ResearchItem>("Research_pumperOn").Level);
			// The research level is expected to read 0, even though Research_pumperOn is at level
			// 1.
			Assert.Equal(0, Game.researchController.currentResearchLevel);
			Assert.Equal(ChestSlot.SlotState.Taken, Game.chestController.chestSlots[0].GetSlotState());
			Assert.Equal(rarity, Game.chestController.chestSlots[0].associatedChestBase.chestRarity);
			// Claiming index 1 should leave the daily reward at index 2.
			Assert.Equal(2, Game.eggDataController.dailyRewardCurrentDay);
			Assert.Equal(TState.Ended, Step);
			Assert.Equal(1, Game.notificationStatus);
			Assert.Equal(new[] { "x2" }, Game.boostsController.ownedBoosts);
			Assert.Equal(2, Game.boostsController.totalMultiplier);
			Assert.Equal(perSec, Game.GetPerSecOfAllLevels(), 6);
			Assert.Equal(2, Game.achievementController.GetSingleAchievement("TapTapper").currentProgress);
			Assert.Equal(group, Game.saveLoadDC.aBTestGroup);
		}

		[Fact]
		public void LabelsReadTheShippedLocalisedText()
		{
			Assert.Equal("Map", host.Find<Text>("MapButton/Label").text);
			Assert.Equal("Skulls", host.Find<Text>("SkullBar/SkullsCaption").text);

			Game.tutorialController.tutorialState = TState.Ended;
			Play("press LabButton");
			Assert.Equal("10% more", host.Find<Text>("LabScreen/LabHint").text);
			// An unknown key is expected to come back unchanged.
			Assert.Equal("no_such_key", Singleton<DontDestroyOnLoadSaveLoad>.Instance.GetLocManager().GetString("no_such_key"));
		}

		[Fact]
		public void AnalyticsEventsReachFacebookOnlyOnceItIsInitialised()
		{
			// LoggedEvents is static, so it is cleared first. A reset popup closed without
			// resetting should log one ResetTap with the balance of 50, the site name and "sl1-"
			// plus the test group.
			FB.LoggedEvents.Clear();
			Play("press ResetButton", "press ResetPopup/Close", "wait 1.5");
			FB.AppEvent reset = Assert.Single(FB.LoggedEvents, e => e.Name == "ResetTap");
			Assert.Equal(false, reset.Parameters["DidReset"]);
			Assert.Equal(50.0, reset.Parameters["SCBal"]);
			Assert.Equal("Zombies", reset.Parameters["DigSite"]);
			Assert.Equal("sl1-" + Game.saveLoadDC.aBTestGroup, reset.Parameters["TstG"]);

			// After FB.ResetForTest, the same presses are expected to log nothing.
			FB.ResetForTest();
			Play("press ResetButton", "press ResetPopup/Close", "wait 1.5");
			Assert.Empty(FB.LoggedEvents);
		}

		[Fact]
		public void DebugMenuHandlersDoWhatTheirCommentsSay()
		{
			OpenDebugMenu();
			// Despite its name, Give1m is expected to add 1e56 brains to the starting fifty.
			Play("press Give1m");
			Assert.Equal(50 + 1e56, Brains);

			GooglePlayConnection.Instance.Connect();
			int shown = UM_GameServiceManager.Instance.AchievementsUIShownCount;
			// With Play services connected, Give1k is expected to show the achievements page once
			// and to leave the brains unchanged.
			Play("press Give1k");
			GooglePlayConnection.Instance.Disconnect();
			Assert.Equal(shown + 1, UM_GameServiceManager.Instance.AchievementsUIShownCount);
			Assert.Equal(50 + 1e56, Brains);

			Game.eggDataController.dailyRewardCurrentDay = 5;
			// The particles toggle is expected to set the daily reward index back to 0, and
			// EggTimerMinus1 to move the egg timer one day earlier.
			Play("press Particlestoggle");
			Assert.Equal(0, Game.eggDataController.dailyRewardCurrentDay);

			DateTime egg = Game.eggDataController.eggTimer;
			Play("press EggTimerMinus1");
			Assert.Equal(1, (egg - Game.eggDataController.eggTimer).TotalDays, 3);

			// The skin level steps by one each press and wraps after 3: three presses show 3, a
			// fourth shows 0.
			Play("press ToggleSkinLevel", "press ToggleSkinLevel", "press ToggleSkinLevel");
			Assert.Equal("Skin lvl: 3", host.Find<Text>("SkinLevelLabel").text);
			Play("press ToggleSkinLevel");
			Assert.Equal("Skin lvl: 0", host.Find<Text>("SkinLevelLabel").text);

			Play("press LoadScene2", "wait 0.5");
			Assert.Equal("ZombiesForest", host.SceneName);
		}

		[Fact]
		public void SceneryAnimatesFrameByFrame()
		{
			Transform balloon = host.Find("Balloon").transform;
			Transform saw = host.Find("Saw1").transform;
			Transform tree = host.Find("Tree1").transform;
			Transform sign = host.Find("Sign").transform;
			Transform cog = host.Find("PumpCog").transform;
			float balloonX = balloon.localPosition.x, cogY = cog.localPosition.y;
			Vector3 sawAngles = saw.localEulerAngles, signAngles = sign.localEulerAngles;

			Play("wait 30.25");
			// The balloon is expected to move left 30 units a second: 30.25 seconds take off
			// 907.5, compared to whole units.
			Assert.Equal(balloonX - 30 * 30.25f, balloon.localPosition.x, 0);
			Assert.NotEqual(sawAngles.z, saw.localEulerAngles.z, 0);
			Assert.InRange(tree.localScale.y, 0.9f, 1.2f);
			Assert.NotEqual(1f, tree.localScale.y);
			Assert.InRange(sign.localEulerAngles.z, 4f, 26f);
			Assert.NotEqual(signAngles.z, sign.localEulerAngles.z, 0);
			Assert.NotEqual(cogY, cog.localPosition.y, 0);
		}

		[Fact]
		public void TallScreensScaleTheListedUiAndThePopups()
		{
			// On the default 1080×1920 screen, the main screen and the popup keep scale one.
			Play("press NotificationsButton");
			Assert.Equal(Vector3.one, host.Find("MainScreen").transform.localScale);
			Assert.Equal(Vector3.one, host.Find<GUIAnimFREE>("NotificationsPopup").m_ScaleOriginal);

			Assert.Empty(host.Errors);
			// The game restarts on the same prefs at 1170×2532. This should be taken as a tall
			// screen, shrinking the listed UI and the popup's original scale to 0.75.
			host.Start(prefs, 1170, 2532);
			Vector3 scale = Game.iPhoneXCheck.scaleAmount;
			Assert.True(Game.iPhoneXCheck.isThisAMentalResolution);
			Assert.Equal(new Vector3(0.75f, 0.75f, 1f), scale);
			foreach (string ui in new[] { "MainScreen", "BottomBar", "TopBar" })
			{
				Assert.Equal(scale, host.Find(ui).transform.localScale);
			}
			Play("press NotificationsButton");
			Assert.Equal(scale, host.Find<GUIAnimFREE>("NotificationsPopup").m_ScaleOriginal);
		}

		[Fact]
		public void SkinUpgradeSwapsThePodsBodyPartsByName()
		{
			OpenDebugMenu();
			// Two toggles set the skin level to 2. Upgrading pod 3's texture should then give each
			// body part the sprite "<part>_2", while pod 2 keeps "Head_0".
			Play("press ToggleSkinLevel", "press ToggleSkinLevel", "press UpgradeSkinTexture3");
			foreach (string part in new[] { "Head", "Torso", "Hair", "Forearm", "FrontHand", "Legs", "BackArm" })
			{
				Assert.Equal(part + "_2", host.Find<SpriteRenderer>("Pod3Zombie/" + part).sprite.name);
			}
			Assert.Equal("Head_0", host.Find<SpriteRenderer>("Pod2Zombie/Head").sprite.name);
		}

		[Fact]
		public void VRCursorFollowsTheMouseAndPointsAndPresses()
		{
			Text label = host.Find<Text>("VRLabel");
			// At (100, 100) the label asks to point. At (540, 960) the cursor should be at (5.4,
			// 8.6) and the label read "Pointed at".
			Play("drag VRCursor 100 100");
			Assert.Equal("Point here", label.text);
			Play("drag VRCursor 540 960");
			Vector3 cursor = host.Find("VRCursor").transform.position;
			Assert.Equal(5.4f, cursor.x, 3);
			Assert.Equal(8.6f, cursor.y, 3);
			Assert.Equal("Pointed at", label.text);

			// Holding and releasing should set "Pressed", and moving away should bring back "Point
			// here".
			Play("hold VRCursor", "release VRCursor");
			Assert.Equal("Pressed", label.text);
			Play("drag VRCursor 100 100");
			Assert.Equal("Point here", label.text);
		}
	}
}
