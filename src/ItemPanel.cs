/*
 * Shows the player's amount of a single item id.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPanel : MonoBehaviour {
	public Text amountText;

	private int itemId;

	/// <summary>
	/// Only stores the id, so UpdateAmountDisplay must be called to refresh the text. Until SetItem
	/// runs, the id is 0.
	/// </summary>
	public void SetItem(int itemId){
		this.itemId = itemId;
	}

	public void UpdateAmountDisplay(){
		int amount;
		// TryGetValue leaves amount at 0 for an id the player does not hold.
		GameState.me.itemAmounts.TryGetValue (itemId, out amount);
		amountText.text = GameUtil.FormatInteger (amount);
	}
}
