/*
 * Sets the look of one entry on the map screen: white when active, grey when locked. A locked
 * entry with a nonzero price also shows a price label. The label turns red when the price is above
 * the currency controller's total reset multiplier and is white otherwise.
 */
using UnityEngine.UI;
using UnityEngine;

public class MapScreenItem : MonoBehaviour
{
    [SerializeField]
    private Image lineItem;

    [SerializeField]
    private Image mapIcon;

    [SerializeField]
    private Image buttonIcon;

    [SerializeField]
    private Text priceText;

    [SerializeField]
    public GameObject highlightObject;

    [SerializeField]
    public GameObject lineFillBar;

    [SerializeField]
    public string mapID = "MapTier2";

    [SerializeField]
    public string sceneID = "ZombiesTestScene";

    private Color white = new Color(1f, 1f, 1f);
    private Color grey = new Color(0.5f, 0.5f, 0.5f);

    /// <summary>
    /// price defaults to 0, and a locked entry with a price of exactly 0 shows no price label.
    /// </summary>
    public void SetLineItemActive(bool shouldBeActive, double price = 0)
    {
        if(shouldBeActive == true)
        {
            lineItem.color = white;
            mapIcon.color = white;
            buttonIcon.color = white;
            priceText.gameObject.SetActive(false);
        }
        else
        {
            if(price == 0)
            {
                mapIcon.color = grey;
                lineItem.color = grey;
                buttonIcon.color = grey;
                priceText.gameObject.SetActive(false);
            }
            else
            {
                // buttonIcon is not recoloured in this branch and keeps its previous colour,
                // unlike in the zero-price case.
                mapIcon.color = grey;
                lineItem.color = grey;
                priceText.gameObject.SetActive(true);
                priceText.text = CurrencyController.CurrencyToString(price);
                // A price equal to the multiplier stays white. With a multiplier of 10, a price of
                // 10 is white and 10.5 is red.
                if(price > Singleton<GameController>.Instance.currencyController.GetTotalResetMultiplier())
                {
                    priceText.color = Color.red;
                }
                else
                {
                    priceText.color = Color.white;
                }
            }
        }
    }
}
