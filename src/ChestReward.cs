/*
 * Serializable record of one chest reward: sprite, rarity, tier, name and flags.
 */
using UnityEngine;

[System.Serializable]
public class ChestReward
{
	public int whichRarity;
	public Sprite whichSprite;
	public int whichTier;
	public string zombieName;
	public bool isNew;
	public bool isComplete;
	public ChestReward()
	{

	}
}
