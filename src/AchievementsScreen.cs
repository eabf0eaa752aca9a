/*
 * Fills each achievement row from the achievement controller's list when the screen starts, then
 * sets the slide-in end position and resting scale before playing the move-in animation.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the achievements, one row each, with stars, target and a collect button.
/// </summary>
public class AchievementsScreen : UIScreen
{
    [SerializeField] private SingleUIAchievement[] rows;

    private void Start()
    {
        this.screenMan = Singleton<GameController>.Instance.uIScreenManager;

        List<SingleAchievementData> all = Singleton<GameController>.Instance.achievementController.allAchievements;
        // Row i shows achievement i, so the list must hold at least as many entries as there are
        // rows.
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i].SetValues(all[i].iD, all[i].description, all[i].GetCurrentReward(), all[i].currentProgress, all[i].AmountTillNextProgress(), all[i].GetNumberUnlocked());
        }

        this.animator.m_MoveIn.EndPos = new Vector3(0f, 0f, 0f);
        // When the resolution check is flagged, the resting scale comes from its scale amount;
        // otherwise it stays at one.
        if (!Singleton<GameController>.Instance.iPhoneXCheck.isThisAMentalResolution)
        {
            this.animator.m_ScaleOriginal = new Vector3(1f, 1f, 1f);
        }
        else
        {
            this.animator.m_ScaleOriginal = Singleton<GameController>.Instance.iPhoneXCheck.scaleAmount;
        }
        this.animator.MoveIn(GUIAnimSystemFREE.eGUIMove.Self_And_Children);
    }
}
