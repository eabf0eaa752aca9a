// Jobs of chests, the beaker, daily rewards, eggs, boosts, purchases, ads, time away and
// achievements, played through the host.
using System;
using System.Threading;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test drives the game through Play commands that name on-screen objects, then checks
	/// currencies and controller state.
	/// </summary>
	public class ShopJobsTests : GameTest
	{
		private void BuildFirstPod()
		{
			// Tests that need brains income build pod 0 first, confirming the rebuild popup.
			Play("press Pod0", "press RebuildPodPopup/Yes");
		}

		/// <summary>
		/// The store answers the next purchase paid, as only a test may make it.
		/// </summary>
		private static void PayNextPurchase(string id, double price)
		{
			// Each test sets this just before pressing the matching store item. The order JSON and
			// signature are fixed values.
			UM_InAppPurchaseManager.Client.NextResultForTest = new UM_PurchaseResult
			{
				isSuccess = true,
				product = new UM_InAppProduct { id = id, LocalizedPrice = "$" + price, CurrencyCode = "USD", ActualPriceValue = price },
				Google_PurchaseInfo = new UM_GooglePurchaseInfo { OriginalJson = "{\"orderId\":\"1\"}", Signature = "s", SKU = id }
			};
		}

		[Fact]
		public void FullFillBarGivesAChestThatOpensOverItsHoursIntoRewards()
		{
			// Taps stop once slot 0 holds a chest. The cap of 500 keeps the loop finite if the bar
			// never fills.
			for (int i = 0; i < 500 && Game.chestController.chestSlots[0].associatedChestBase == null; i++)
			{
				Play("press Tapper");
			}
			ChestBase chest = Game.chestController.chestSlots[0].associatedChestBase;
			Assert.NotNull(chest);

			// Left alone, the timer runs out on its own and gives the next chest.
			Game.tapController.chestTimer = DateTime.Now.AddSeconds(0.3);
			host.Frames(1);
			// Sleeping 400 ms outlasts the 0.3 s timer, which is set against DateTime.Now, so the
			// frames after the sleep find it expired.
			Thread.Sleep(400);
			host.Frames(2);
			Assert.NotNull(Game.chestController.chestSlots[1].associatedChestBase);

			// Pressing a closed chest starts it opening, with time left equal to its opening
			// duration in hours, to one decimal place.
			Play("press ChestSlot0/Chest");
			Assert.Equal(ChestBase.ChestState.Opening, chest.chestState);
			Assert.Equal(chest.openingDuration, chest.GetTimeLeft().TotalHours, 1);

			// Once the timer is zeroed, a second press opens the chest. It pays skulls, frees the
			// slot, names a reward in the summary grid and leaves some pod with a skin bonus above
			// 1.
			chest.SetTimerTo0();
			double skulls = Skulls;
			Play("press ChestSlot0/Chest", "wait 0.2");
			Assert.True(Skulls > skulls);
			Assert.Equal(ChestSlot.SlotState.Available, Game.chestController.chestSlots[0].GetSlotState());
			Assert.NotEqual(string.Empty, host.Find<Text>("SummaryGrid/Reward0/Name").text);
			Assert.Contains(Game.allLevelControllers, pod => pod.zombieSkinsBonus > 1);
		}

		[Fact]
		public void DripsFillTheBeakerAndHoldingItPaysTheGoopOut()
		{
			Image fill = host.Find<Image>("BeakerFill");
			// Ten seconds of drips partly fill the beaker. Holding it for half a second drains
			// some of the fill and pays brains above 50.
			Play("wait 10");
			float filled = fill.fillAmount;
			Assert.True(filled > 0);

			Play("hold Beaker", "wait 0.5", "release Beaker");
			Assert.True(fill.fillAmount < filled);
			Assert.True(Brains > 50);
			Assert.True(Game.achievementController.GetSingleAchievement("ExtractGoop").currentProgress > 0);
		}

		[Fact]
		public void ReadyDailyRewardIsClaimedPaidOnDismissAndTheCycleMovesOn()
		{
			BuildFirstPod();
			// With the reward time set a minute in the past, one frame is enough for the reward to
			// read ready.
			Game.eggDataController.nextDailyRewardDateTime = DateTime.Now.AddMinutes(-1);
			host.Frames(1);
			Assert.True(Game.eggDataController.GetDailyRewardState());

			// Six hours of income is read before claiming. Claiming moves the cycle to day 1, but
			// the brains arrive only on Dismiss, with two brains of room allowed.
			double income = Game.GetXHoursIncome(6);
			double brains = Brains;
			Play("press EggButton", "press Claim");
			Assert.Equal(1, Game.eggDataController.dailyRewardCurrentDay);
			Assert.False(Game.eggDataController.GetDailyRewardState());

			Play("press DailyRewardPopup/Dismiss");
			Assert.InRange(Brains - brains, income, income + 2);

			// Shrunk to nothing on its way out, the popup has no button left to hit.
			Assert.Contains("is not showing", host.Execute("press DailyRewardPopup/Dismiss"));
			// The failed second press pays nothing more.
			Assert.InRange(Brains - brains, income, income + 2);
		}

		[Fact]
		public void ReadyEggHatchesForSkullsAndTheGoldenEggPaysOnlyWhenPaid()
		{
			// The debug menu opens through options, credits and cheats. Seven presses of the egg
			// timer button make the egg ready.
			Play("press OptionsButton", "press CreditsButton", "press CheatsButton");
			for (int i = 0; i < 7; i++)
			{
				Play("press EggTimerMinus1");
			}
			Assert.True(Game.eggDataController.isReadyToHatch);

			UnityEngine.Color colour = Game.eggDataController.GetEggColour1();
			Play("press CloseDebugMenu", "press EggButton", "press Hatch");
			// Hatching pays 20 skulls, changes the egg colour and starts a new timer of just under
			// seven days.
			Assert.Equal(20, Skulls);
			Assert.False(Game.eggDataController.isReadyToHatch);
			Assert.NotEqual(colour, Game.eggDataController.GetEggColour1());
			Assert.InRange(Game.eggDataController.GetEggTimespan().TotalDays, 6.9, 7);

			Play("press GoldenEgg");
			// With no paid store answer, the golden egg pays nothing.
			Assert.Equal(20, Skulls);

			// Paid, the golden egg gives the egg's own skulls.
			PayNextPurchase("goldenegg", 2.99);
			Play("press GoldenEgg");
			Assert.Equal(40, Skulls);
		}

		[Fact]
		public void SkullBoostIsBoughtAndRaisesTheMultiplierWhileStoreItemsShowPrices()
		{
			// The 100 skulls added here pay for the x2 boost, which leaves Skulls at 0 and sets
			// the multiplier to 2.
			Game.currencyController.AddCurrency(100, CurrencyController.CurrencyType.Skulls, false);
			Play("press SkullBar");
			Assert.Equal("$0.99", host.Find<Text>("Boost_skullpack1/Price").text);

			Play("press Boost_x2", "press ConfirmPopup/Yes");
			Assert.Equal(0, Skulls);
			Assert.Equal(2, Game.boostsController.totalMultiplier);
		}

		[Fact]
		public void PurchaseIsUnpaidUnlessTheStoreAnswersPaid()
		{
			// With no paid store answer, the press leaves Skulls at 0. The paid pack gives 55.
			Play("press BoostsButton", "press Boost_skullpack1");
			Assert.Equal(0, Skulls);

			PayNextPurchase("skullpack1", 0.99);
			Play("press Boost_skullpack1");
			Assert.Equal(55, Skulls);
		}

		[Fact]
		public void FinishedAdDoublesPodBrainsAndNoAdShowsTheNotice()
		{
			BuildFirstPod();
			// A ready ad turns ad mode on and doubles the per-second income of all pods.
			double perSec = Game.GetPerSecOfAllLevels();
			Play("press WolvesButton");
			Assert.True(Game.adController.isAdModeActive);
			Assert.Equal(2 * perSec, Game.GetPerSecOfAllLevels(), 6);

			// With the test ad made unavailable, the same button shows the no-internet screen
			// instead.
			Advertisement.TestReady = false;
			Play("press WolvesButton");
			Assert.IsType<WatchAdNoInternet>(Game.uIScreenManager.currentScreen);
		}

		[Fact]
		public void TimeAwayIsOfferedDoubledByAnAdPaidOnceAndKeptOverAPause()
		{
			BuildFirstPod();
			// Over a second away brings up the time-away popup on resume.
			Play("pause");
			Thread.Sleep(1100);
			Play("resume");
			Assert.IsType<TimeSinceAwayPopup>(Game.uIScreenManager.currentScreen);

			// A screen opened over the popup keeps its amount for the next offer.
			Play("press BoostsButton");
			double kept = Game.returnSinceAwayAmount;
			Assert.True(kept > 0);
			Assert.False(Game.isTimeSinceAwayShowing);

			Play("pause");
			Thread.Sleep(1100);
			Play("resume");
			TimeSinceAwayPopup popup = Assert.IsType<TimeSinceAwayPopup>(Game.uIScreenManager.currentScreen);

			// A second return while the popup shows replaces it, its amount carried on.
			Play("pause");
			double offered = Game.returnSinceAwayAmount;
			// The amount offered on this return exceeds the kept amount by more than 1, so the
			// earlier offer was carried into it.
			Assert.True(offered > kept + 1);
			Thread.Sleep(1100);
			Play("resume");
			Assert.NotSame(popup, Game.uIScreenManager.currentScreen);
			Assert.IsType<TimeSinceAwayPopup>(Game.uIScreenManager.currentScreen);

			double brains = Brains;
			Play("press TimeSinceAwayPopup/Yes", "press TimeSinceAwayPopup/Collect");
			// Agreeing to the ad doubles the offered amount. Collect pays it, with 2 to 6 brains
			// of margin, then zeroes the amount and clears the showing flag.
			Assert.InRange(Brains - brains, 2 * offered + 2, 2 * offered + 6);
			Assert.Equal(0, Game.returnSinceAwayAmount);
			Assert.False(Game.isTimeSinceAwayShowing);
		}

		[Fact]
		public void AchievementCountsProgressAndPaysSkullsOnCollect()
		{
			// A hundred taps make the TapTapper collect button usable.
			for (int i = 0; i < 100; i++)
			{
				Play("press Tapper");
			}
			Play("press OptionsButton", "press AchievementsButton");
			Assert.True(host.Find<Button>("TapTapper/Collect").interactable);

			Play("press TapTapper/Collect");
			SingleAchievementData taps = Game.achievementController.GetSingleAchievement("TapTapper");
			// Collecting pays 5 skulls, unlocks one tier, sets the next target to 1000 and
			// disables the button.
			Assert.Equal(5, Skulls);
			Assert.Equal(1, taps.GetNumberUnlocked());
			Assert.Equal(1000, taps.AmountTillNextProgress());
			Assert.False(host.Find<Button>("TapTapper/Collect").interactable);
		}
	}
}
