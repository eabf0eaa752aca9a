/*
 * Fills a purchase confirmation popup with a description and price, storing the boost id and cost,
 * and lets the player confirm only when their Skulls currency covers that cost.
 */
using UnityEngine;
using UnityEngine.UI;
public class BoostsConfirmPopup : MonoBehaviour {
	[SerializeField]
	private Text descriptiveText;
	[SerializeField]
	private Text priceText;
	[SerializeField]
	private Color red;
	[SerializeField]
	private Color white;
	[SerializeField]
	private Button theActualButton;
	public double costAmount;
	public string boostId;
	public void SetupPopup(string desc, string id, double _costAmount)
	{
		descriptiveText.text = desc;
		priceText.text = CurrencyController.CurrencyToString (_costAmount);
		boostId = id;
		costAmount = _costAmount;
		// Equal counts as affordable: with 50 Skulls, a cost of 50 shows white and enables the
		// button, while 51 shows red and disables it.
		if (_costAmount <= Singleton<GameController>.Instance.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls)) {
			priceText.color = white;
			theActualButton.interactable = true;
		} else {
			priceText.color = red;
			theActualButton.interactable = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
