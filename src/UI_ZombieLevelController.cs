/*
 * Drives one zombie upgrade row. SetValue shows the cost text and switches the button, arrow and
 * background between an affordable look and an unaffordable look. PlayScaleTween starts scale
 * tweens as feedback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ZombieLevelController : MonoBehaviour
{
    [SerializeField] private Text upgradeCost;
    [SerializeField] private GameObject plusVisual;
    [SerializeField] private Button mainUpgradeButton;
    [SerializeField] public Image headSprite;
    [SerializeField] public Image hairSprite;
    [SerializeField] private TweenScale tweenScale;
    [SerializeField] private TweenScale perSecTweenScale;
    [SerializeField] private Image upgradeArrow;
    [SerializeField] private Image backgroundButton;
    Color red = new Color(0.66f, 0f, 0f, 1);
    /// <summary>
    /// Despite its name, every channel here is 1, so this colour is plain white and leaves the
    /// images untinted.
    /// </summary>
    Color yellow = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1);
    Color dark = new Color(0.5f, 0.5f, 0.5f, 1);

    public void SetValue(bool canAfford, string cost)
    {
        upgradeCost.text = cost;

        if (canAfford) //same as active
        {
            // backgroundButton is recoloured only inside this check, so it changes only when
            // upgradeArrow is assigned.
            if(upgradeArrow != null)
            {
                upgradeArrow.color = yellow;
                backgroundButton.color = yellow;
            }

            if(mainUpgradeButton!= null)
            {
                mainUpgradeButton.interactable = true;
            }
        }
        else
        {
            if(upgradeArrow != null)
            {
                upgradeArrow.color = red;
                backgroundButton.color = dark;
            }
            if (mainUpgradeButton != null)
            {
                mainUpgradeButton.interactable = false;
            }
        }
    }

    public void PlayScaleTween(bool small = false)
    {
        // The full version scales the main tween to 1.5 and also scales the per-second tween to
        // 1.3. The small version touches only the main tween, at 1.3.
        if(small == false)
        {
            tweenScale.ResetToBeginning();
            tweenScale.to = new Vector3(1.5f, 1.5f, 1.5f);
            tweenScale.PlayForward();

            perSecTweenScale.ResetToBeginning();
            perSecTweenScale.to = new Vector3(1.3f, 1.3f, 1.3f);
            perSecTweenScale.PlayForward();
        }
        else
        {
            tweenScale.ResetToBeginning();
            tweenScale.to = new Vector3(1.3f, 1.3f, 1.3f);
            tweenScale.PlayForward();
        }
    }
}
