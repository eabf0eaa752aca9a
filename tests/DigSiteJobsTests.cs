// Jobs of the dig site itself, played through the host: start, tap, drag, pods, lab, reset, map.
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test starts from the fresh game that the GameTest constructor opens. The tests drive it
	/// with host commands such as press, hold, drag and wait, then read the controllers directly.
	/// </summary>
	public class DigSiteJobsTests : GameTest
	{
		/// <summary>
		/// The first pod is pressed and then confirmed in its rebuild popup. Several tests start
		/// from this built first pod.
		/// </summary>
		private void BuildFirstPod()
		{
			Play("press Pod0", "press RebuildPodPopup/Yes");
		}

		[Fact]
		public void NewGameStartsWithFiftyBrainsAndOnlyTheFirstPodOffered()
		{
			Assert.Contains("BrainsLabel: 50", Play("show"));
			Assert.True(Game.allLevelControllers[0].gameObject.activeSelf);
			Assert.False(Game.allLevelControllers[1].gameObject.activeSelf);
			Assert.Equal(TutorialController.TutorialState.ShovelOpened, Game.tutorialController.tutorialState);
		}

		[Fact]
		public void TapPaysBrainsPullsTheChestTimerAndCountsTheTap()
		{
			DateTime chestTimer = Game.tapController.chestTimer;
			Play("press Tapper");

			// Starting from fifty, either 51 or 52 is accepted, so one tap may add one or two
			// brains.
			Assert.Contains(Brains, new double[] { 51, 52 });
			// The chest timer is expected to move thirty seconds earlier, compared to three
			// decimal places.
			Assert.Equal(30, (chestTimer - Game.tapController.chestTimer).TotalSeconds, 3);
			Assert.Equal(1, Game.achievementController.GetSingleAchievement("TapTapper").currentProgress);
			Assert.StartsWith("+", host.Find<UnityEngine.UI.Text>("RewardLabel").text);
		}

		[Fact]
		public void DraggedTapperFollowsThePointerWithinTheScreen()
		{
			float y = host.Find("Tapper").transform.position.y;
			// The pointer is dragged to the same point four times before checking. The tapper's x
			// should follow it to 700, while its y keeps its starting height.
			Play("hold Tapper", "drag Tapper 700 500", "drag Tapper 700 500", "drag Tapper 700 500", "drag Tapper 700 500");
			Assert.Equal(700, host.Find("Tapper").transform.position.x, 1);
			Assert.Equal(y, host.Find("Tapper").transform.position.y, 1);

			// The drag to 5000 lies past the default 1080-wide screen. The tapper should stop with
			// its right edge on the screen's edge, so its x is 1080 minus half its rect width.
			Play("drag Tapper 5000 500", "release Tapper");
			float halfWidth = ((RectTransform)host.Find("Tapper").transform).rect.width / 2;
			Assert.Equal(Screen.width - halfWidth, host.Find("Tapper").transform.position.x, 1);
		}

		[Fact]
		public void BuiltPodEarnsBrainsEverySpawnAtTheShownRate()
		{
			BuildFirstPod();
			// Building is expected to spend the starting fifty, leaving at most about one brain.
			Assert.InRange(Brains, 0, 1.01);
			Play("wait 10");

			// At the shown rate of one per second, ten seconds should bring the balance to between
			// 8 and 11.12.
			Assert.InRange(Brains, 8, 11.12);
			Assert.Contains("PerSecLabel: 1 per sec", Play("show"));
		}

		[Fact]
		public void BuyingLevelsTakesTheCostRaisesItAndOffersTheNextPod()
		{
			BuildFirstPod();
			Assert.Equal(1, Game.allLevelControllers[0].GetPodLevel());
			Assert.True(Game.allLevelControllers[1].gameObject.activeSelf);
			Assert.Contains("NextPodPriceLabel: 500", Play("show"));

			Game.currencyController.AddCurrency(1000, CurrencyController.CurrencyType.Brains, false);
			// One frame runs after the grant before the cost is read.
			host.Frames(1);
			double cost = Game.allLevelControllers[0].GetPodLevelUpCost();
			Play("press Pod0Upgrade");
			Assert.Equal(2, Game.allLevelControllers[0].GetPodLevel());
			// The range allows up to 1.01 brains earned between the press and the check.
			Assert.InRange(Brains, 1000 - cost, 1000 - cost + 1.01);
			Assert.True(Game.allLevelControllers[0].GetPodLevelUpCost() > cost);

			// After the times button, a single upgrade press is expected to raise the pod from
			// level 2 to 12, ten levels at once.
			Play("press LevelUpTimesButton", "press Pod0Upgrade");
			Assert.Equal(12, Game.allLevelControllers[0].GetPodLevel());
		}

		[Fact]
		public void LabBuysResearchOpensItsChildrenAndIsGatedByTheTutorial()
		{
			GameObject lab = host.Find("LabScreen");
			Play("press LabButton");
			// While the tutorial is at its starting step, the lab stays at scale zero. With the
			// tutorial set to Ended, half a second lets it reach full scale.
			Assert.Equal(Vector3.zero, lab.transform.localScale);

			Game.tutorialController.tutorialState = TutorialController.TutorialState.Ended;
			Play("press LabButton", "wait 0.5");
			Assert.Equal(Vector3.one, lab.transform.localScale);

			ResearchItem root = host.Find<ResearchItem>("Research_pumperOn");
			ResearchItem child = host.Find<ResearchItem>("Research_getShovel");
			Assert.False(child.IsAvailable);
			Play("press Research_pumperOn");
			// Starting from fifty, the first research costs 25 and leaves 25.
			Assert.Equal(25, Brains);
			Assert.Equal(1, root.Level);
			Assert.True(child.IsAvailable);
			Assert.Equal(1, Game.achievementController.GetSingleAchievement("UnlockTech").currentProgress);

			Game.currencyController.AddCurrency(5000, CurrencyController.CurrencyType.Brains, false);
			// With 5000 more brains, one press of UpgradeAllButton should buy the newly opened
			// child and Research_tapx2, raising tapMultiplier to 1.5.
			Play("press UpgradeAllButton");
			Assert.Equal(1, child.Level);
			Assert.Equal(1, host.Find<ResearchItem>("Research_tapx2").Level);
			Assert.Equal(1.5, Game.researchController.tapMultiplier);

			Play("press LabScreen/Close", "wait 0.5");
			Assert.False(lab.activeSelf);

			// A second level loaded from a save adds the lightning ease once, as a second purchase does.
			host.Find<ResearchItem>("Research_lightningOn").SetLevel(2);
			Assert.Equal(0.01f, Game.researchController.lightningEase);
		}

		[Fact]
		public void ResetIsBlockedUnderFiftyElsePaysThePrestigeReward()
		{
			// A fresh game is expected to show the reset popup with its accept button disabled.
			Play("press ResetButton");
			Assert.False(host.Find<UnityEngine.UI.Button>("MainPopup/Accept").interactable);
			Play("press ResetPopup/Close", "wait 1.5");

			BuildFirstPod();
			// With 1e11 brains the reset pays. The reward and the multiplier are read before, so
			// their sum can be checked after the reset.
			Game.currencyController.AddCurrency(1e11, CurrencyController.CurrencyType.Brains, false);
			double reward = Game.currencyController.WorkOutResetReward();
			double before = Game.currencyController.GetTotalResetMultiplier();
			Play("press ResetButton", "press MainPopup/Accept", "wait 2", "press Darken", "wait 1.5");

			Assert.Equal(50, Brains);
			Assert.Equal(before + reward, Game.currencyController.GetTotalResetMultiplier(), 6);
			Assert.Equal(0, Game.allLevelControllers[0].GetPodLevel());
			Assert.Equal(1, Game.currencyController.GetTimesGameReset());
		}

		[Fact]
		public void SiteBoughtWithPrestigeIsEnteredAndTheOldSitesIncomeKept()
		{
			BuildFirstPod();
			double perSecWithoutReset = Game.GetPerSecOfAllLevels() / Game.currencyController.GetTotalResetMultiplierToApply();
			// The fifth argument sets the prestige total, as the later checks of
			// GetTotalResetMultiplier show: 1000 here, and 300 left once the second site is
			// bought.
			Game.currencyController.LoadCurrency(0, 0, 0, 0, 1000);
			Play("press MapButton", "press MapTier2", "press MapScreen/Action");
			Assert.True(Game.ownsTier2);
			Assert.Equal(300, Game.currencyController.GetTotalResetMultiplier());
			// The prestige points spent lower what the pods earn at once.
			double perSec = Game.GetPerSecOfAllLevels();
			// With 300 prestige left, the pods are expected to earn four times their rate without
			// prestige.
			Assert.Equal(perSecWithoutReset * 4, perSec, 6);

			Play("press MapScreen/Action", "wait 0.5");
			// The second press of the action button enters the other scene. The first site's rate
			// is kept in perSecTier1, the new site's pods start at level 0, and the prestige stays
			// at 300.
			Assert.Equal("ZombiesTestScene", host.SceneName);
			Assert.Equal(perSec, Game.perSecTier1);
			Assert.Equal(0, Game.allLevelControllers[0].GetPodLevel());
			Assert.Equal(300, Game.currencyController.GetTotalResetMultiplier());

			// The first site goes on earning its tier while the second is open.
			double brains = Brains;
			Play("wait 5");
			// The new site's pods are at level 0, so five seconds should add exactly five times
			// the first site's kept rate.
			Assert.Equal(brains + 5 * perSec, Brains, 6);
		}
	}
}
