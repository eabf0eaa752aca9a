// The rules the jobs rest on, called through the running game's own controllers.
using System;
using LocalNotifications;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test reaches the game's controllers through Game and asserts a rule directly on their
	/// methods, without pressing on-screen controls.
	/// </summary>
	public class RulesTests : GameTest
	{
		/// <summary>
		/// Every row has to give the same text from both the plain and the per-second formatter.
		/// Values under 1000 print whole. 12345 keeps one decimal as "12.3k" and 123456 drops it as
		/// "123k", so the text stays within four characters plus its suffix.
		/// </summary>
		[Theory]
		[InlineData(999, "999")]
		[InlineData(1000, "1k")]
		[InlineData(12345, "12.3k")]
		[InlineData(123456, "123k")]
		[InlineData(1e132, "1NN")]
		public void CurrencyToStringCutsToFourCharactersWithSuffix(double value, string expected)
		{
			Assert.Equal(expected, CurrencyController.CurrencyToString(value));
			Assert.Equal(expected, CurrencyController.PerSecCurrencyToString(value));
		}

		/// <summary>
		/// Past the last suffix the expected text is .NET's "e2" form: a mantissa with two decimals
		/// and an exponent.
		/// </summary>
		[Fact]
		public void CurrencyToStringPastTheLastSuffixUsesExponentForm()
		{
			Assert.Equal((1e135).ToString("e2"), CurrencyController.CurrencyToString(1e135));
		}

		/// <summary>
		/// The reward grows more slowly than the brains earned. Four times the brains of the first
		/// row gives 3.5 times its reward (17.5), and twenty times gives 12.75 times (63.75).
		/// </summary>
		[Theory]
		[InlineData(5e9, 5)]
		[InlineData(2e10, 17.5)]
		[InlineData(1e11, 63.75)]
		public void ResetRewardIsScaledBandByBand(double brainsThisRound, double expected)
		{
			Game.currencyController.LoadCurrency(50, brainsThisRound, brainsThisRound, 0, 1);
			// The comparison is to six decimal places, so small floating-point drift in the band
			// arithmetic still passes.
			Assert.Equal(expected, Game.currencyController.WorkOutResetReward(), 6);
		}

		[Fact]
		public void MilestonesDoubleTheRewardAndProgressRunsToOneBelowTheNext()
		{
			// The bonus doubles at each milestone. It is 1 at level 9 and 2 at level 10, 16 (two
			// to the fourth) at level 100, and 256 (two to the eighth) at level 2500.
			Data_Zombie data = new Data_Zombie();
			Assert.Equal(1, data.GetMilestoneBonusBrainsAmount(9));
			Assert.Equal(2, data.GetMilestoneBonusBrainsAmount(10));
			Assert.Equal(16, data.GetMilestoneBonusBrainsAmount(100));
			Assert.Equal(256, data.GetMilestoneBonusBrainsAmount(2500));
			// Progress reads 1 at level 9, the level just below the milestone at 10. At level 30
			// it is 5/24, compared to five places.
			Assert.Equal(1f, data.GetMilestoneProgress(9));
			Assert.Equal(5f / 24f, data.GetMilestoneProgress(30), 5);
			// From level 2000 the count is 999, so progress runs to level 2999.
			Assert.Equal(999, data.GetLevelsToNextMilestone(2000));
		}

		[Fact]
		public void PerSecondIsTheRewardTimesTheSpawnsInASecond()
		{
			Data_Zombie data = Game.zombieDataController.allZombies[0];
			// A spawn time of half a second means two spawns each second, so the per-second amount
			// must be exactly twice the single reward.
			data.spawnTime = 0.5f;
			Assert.Equal(2 * data.GetBrainsRewardWithMultipliers(1, 0, 1), data.GetPerSecondAmount(1, 1, 0, 1), 6);
		}

		[Fact]
		public void PodCostGrowsPerLevelAndCoversEveryLevelBoughtAtOnce()
		{
			SingleLevelController pod = Game.allLevelControllers[0];
			Data_Zombie data = Game.zombieDataController.allZombies[0];
			// At the first level the price is the zombie's base pod cost. Each later level costs
			// more than the one before.
			Assert.Equal(data.basePodUpgradeCost, pod.GetPodLevelUpCost(), 6);
			Assert.True(data.GetCostToUpgradePod(10) > data.GetCostToUpgradePod(9));

			// Toggling sets the buy amount to 10, as asserted below. SetLevelUpCost has to run
			// afterwards so the pod recomputes its price as the sum of the costs of levels 0
			// through 9.
			Game.ToggleLevelUpTimes();
			pod.SetLevelUpCost();
			double expected = 0;
			for (int i = 0; i < 10; i++)
			{
				expected += data.GetCostToUpgradePod(i);
			}
			Assert.Equal(10, Game.currentLevelUpTimes);
			Assert.Equal(expected, pod.GetPodLevelUpCost(), 6);
		}

		[Fact]
		public void ResearchTreeUpgradeNeedsMoreThanItsCostAndStopsAfterThree()
		{
			ResearchController research = Game.researchController;
			// With 1500 the upgrade is refused, so the funds must exceed the cost rather than
			// match it.
			Game.currencyController.LoadCurrency(50, 0, 50, 0, 1500);
			Assert.False(research.UpgradeResearchTree());

			Game.currencyController.LoadCurrency(50, 0, 50, 0, 1e6);
			// The successful upgrade takes its 1500 from the total reset multiplier, and the next
			// raw cost is 10000.
			Assert.True(research.UpgradeResearchTree());
			Assert.Equal(1e6 - 1500, Game.currencyController.GetTotalResetMultiplier());
			Assert.Equal(10000, research.GetRawCostOfResearchTreeUpgrade());
			Assert.True(research.UpgradeResearchTree());
			Assert.True(research.UpgradeResearchTree());
			// After three upgrades the level is 3, and a fourth is refused.
			Assert.Equal(3, research.currentResearchLevel);
			Assert.False(research.UpgradeResearchTree());
		}

		[Fact]
		public void DailyRewardCycleWrapsAndAnExpiredWindowStartsAgain()
		{
			EggDataController eggs = Game.eggDataController;
			// Day 27 wraps back to day 0 when the next reward is set.
			eggs.dailyRewardCurrentDay = 27;
			eggs.SetNextDailyRewardStuff(true);
			Assert.Equal(0, eggs.dailyRewardCurrentDay);

			DateTime now = DateTime.Now;
			// With the second loaded time still ahead, day 5 is kept and the reward reads ready.
			// With it an hour past, the window has expired, so the state is false and the day
			// restarts at 0.
			eggs.SetUpTimersFromLoad(now.AddHours(-2), now.AddHours(5), 5);
			Assert.True(eggs.GetDailyRewardState());
			Assert.Equal(5, eggs.dailyRewardCurrentDay);

			eggs.SetUpTimersFromLoad(now.AddHours(-2), now.AddHours(-1), 5);
			Assert.False(eggs.GetDailyRewardState());
			Assert.Equal(0, eggs.dailyRewardCurrentDay);
		}

		[Fact]
		public void NoChestIsGivenWhenEverySlotIsTaken()
		{
			ChestController chests = Game.chestController;
			// The loop runs one more time than there are slots, because of the <= comparison, so
			// one chest is asked for with no slot free.
			for (int i = 0; i <= chests.chestSlots.Length; i++)
			{
				chests.RewardRandomChest();
			}
			// After a frame, every slot is taken and the count of chest objects equals the number
			// of slots, so the extra request made no chest.
			host.Frames(1);
			foreach (ChestSlot slot in chests.chestSlots)
			{
				Assert.Equal(ChestSlot.SlotState.Taken, slot.GetSlotState());
			}
			Assert.Equal(chests.chestSlots.Length, UnityEngine.Object.FindObjectsOfType<ChestBase>().Length);
		}

		[Fact]
		public void NotificationManagerRefusesUseBeforeInitialiseAndASecondInitialise()
		{
			// Before Initialise, both scheduling and cancelling throw ApplicationException. Once
			// initialised, a second Initialise throws NotSupportedException.
			ResetNotificationManager();
			Assert.Throws<ApplicationException>(() => LocalNotificationManager.ScheduleNotification(new LocalNotificationFromTimespan(60, 1, "t", "m")));
			Assert.Throws<ApplicationException>(() => LocalNotificationManager.CancelAllNotifications());

			LocalNotificationManager.Initialise(() => { });
			Assert.True(LocalNotificationManager.HasInitialised);
			Assert.Throws<NotSupportedException>(() => LocalNotificationManager.Initialise(() => { }));
		}
	}
}
