using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chest slots: chests are won into a free slot, opened over their rarity's hours, and once
/// done give zombie skin pieces (each raising a pod's skin bonus) and skulls, shown in the
/// summary.
/// </summary>
public class ChestController : MonoBehaviour
{
    public ChestSlot[] chestSlots;

    [SerializeField] private Transform[] slotParents;
    [SerializeField] private GameObject chestPrefab;

    [SerializeField] private GameObject summaryPanel;
    [SerializeField] private ChestScreenSummary chestSummary;
    [SerializeField] private Sprite[] skinSprites;

    private int numberOfSlots = 4;
    private double skinBonusPerPiece = 0.05;

    private void Awake()
    {
        chestSlots = new ChestSlot[numberOfSlots];
        for (int i = 0; i < chestSlots.Length; i++)
        {
            chestSlots[i] = new ChestSlot();
            chestSlots[i].SetSlotState(ChestSlot.SlotState.Available);
        }
    }

    /// <summary>
    /// Common most of the time, Legendary rarely.
    /// </summary>
    public void RewardRandomChest()
    {
        float roll = UnityEngine.Random.Range(0f, 1f);

        if (roll < 0.6f)
        {
            RewardChest(ChestBase.ChestRarity.Common);
        }
        else if (roll < 0.85f)
        {
            RewardChest(ChestBase.ChestRarity.Rare);
        }
        else if (roll < 0.97f)
        {
            RewardChest(ChestBase.ChestRarity.Epic);
        }
        else
        {
            RewardChest(ChestBase.ChestRarity.Legendary);
        }
    }

    /// <summary>
    /// Puts a chest in the first free slot; with every slot taken nothing is given.
    /// </summary>
    public void RewardChest(ChestBase.ChestRarity rarity)
    {
        for (int i = 0; i < chestSlots.Length; i++)
        {
            if (chestSlots[i].GetSlotState() == ChestSlot.SlotState.Available)
            {
                // The rarity is set before the chest's Start, which reads it once.
                ChestBase chest = MakeChest(i);
                chest.chestRarity = rarity;
                Singleton<GameController>.Instance.soundManager.PlayLittleWoosh();
                return;
            }
        }
    }

    /// <summary>
    /// Puts a saved chest back in its slot.
    /// </summary>
    public void LoadSlot(int index, int rarity, int state, System.DateTime timer)
    {
        ChestBase chest = MakeChest(index);
        chest.LoadChestFromSaveData(rarity, state);
        chest.LoadChestState(state == (int)ChestBase.ChestState.Opening, timer);
    }

    private ChestBase MakeChest(int index)
    {
        GameObject chestObject = Instantiate(chestPrefab, slotParents[index], false);
        chestObject.SetActive(true);
        chestObject.GetComponent<Button>().onClick.AddListener(() => PressChest(index));

        ChestBase chest = chestObject.GetComponent<ChestBase>();
        chestSlots[index].associatedChestBase = chest;
        chestSlots[index].SetSlotState(ChestSlot.SlotState.Taken);
        return chest;
    }

    /// <summary>
    /// A chest's button: a ready chest starts opening; an opened one whose time is up gives its
    /// rewards and leaves the slot.
    /// </summary>
    public void PressChest(int slotIndex)
    {
        ChestBase chest = chestSlots[slotIndex].associatedChestBase;

        if (chest == null)
        {
            return;
        }

        if (chest.chestState == ChestBase.ChestState.Ready)
        {
            chest.OpenChest();
            Singleton<GameController>.Instance.soundManager.PlayButtonHitSound();
            Singleton<GameController>.Instance.analyticsCont.ChestTap(chest.chestRarity.ToString(), false, false, 0);
        }
        else if (chest.chestState == ChestBase.ChestState.Opening && chest.GetTimeLeft().TotalSeconds <= 0)
        {
            Singleton<GameController>.Instance.analyticsCont.ChestTap(chest.chestRarity.ToString(), true, false, 0);
            chest.FinishChest();
            GiveRewards(chest.chestRarity);

            Destroy(chest.gameObject);
            chestSlots[slotIndex].associatedChestBase = null;
            chestSlots[slotIndex].SetSlotState(ChestSlot.SlotState.Available);
        }
    }

    /// <summary>
    /// The event shop's candy chest opens straight away.
    /// </summary>
    public void OpenCandyChest()
    {
        GiveRewards(ChestBase.ChestRarity.Event);
    }

    private void GiveRewards(ChestBase.ChestRarity rarity)
    {
        // Common 3 pieces, Rare 4, Epic and up 5.
        int pieces = Mathf.Min(3 + (int)rarity, 5);
        List<ChestReward> rewards = new List<ChestReward>();

        for (int i = 0; i < pieces; i++)
        {
            int tier = UnityEngine.Random.Range(0, Singleton<GameController>.Instance.allLevelControllers.Length);
            SingleLevelController pod = Singleton<GameController>.Instance.allLevelControllers[tier];

            ChestReward reward = new ChestReward();
            reward.whichRarity = (int)rarity;
            reward.whichTier = tier;
            reward.zombieName = Singleton<GameController>.Instance.zombieDataController.allZombies[tier].zombieID;
            reward.whichSprite = skinSprites[UnityEngine.Random.Range(0, skinSprites.Length)];
            reward.isNew = pod.zombieSkinsBonus == 1;
            rewards.Add(reward);

            pod.zombieSkinsBonus += skinBonusPerPiece;
            pod.ResetBrainsPerSec();
        }

        Singleton<GameController>.Instance.currencyController.AddCurrency(GetSkullsForRarity(rarity), CurrencyController.CurrencyType.Skulls, true);
        Singleton<GameController>.Instance.soundManager.PlayChestOpeningSound();

        summaryPanel.SetActive(true);
        StartCoroutine(FillSummary(rewards));
    }

    private double GetSkullsForRarity(ChestBase.ChestRarity rarity)
    {
        switch (rarity)
        {
            case ChestBase.ChestRarity.Rare:
                return 5;
            case ChestBase.ChestRarity.Epic:
                return 10;
            case ChestBase.ChestRarity.Legendary:
                return 25;
            case ChestBase.ChestRarity.Event:
                return 15;
            default:
                return 2;
        }
    }

    /// <summary>
    /// Waits a frame so the summary's own Start has run once the panel is shown, then fills its
    /// grid.
    /// </summary>
    IEnumerator FillSummary(List<ChestReward> rewards)
    {
        yield return null;

        chestSummary.FullReset();
        for (int i = 0; i < rewards.Count; i++)
        {
            chestSummary.SetSprite(rewards[i].whichSprite, rewards[i].zombieName, rewards[i].isNew);
        }
    }

    /// <summary>
    /// The summary's close button.
    /// </summary>
    public void CloseSummary()
    {
        summaryPanel.SetActive(false);
    }
}
