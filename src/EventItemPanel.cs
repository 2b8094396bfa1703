/*
 * Shows one reward as its name followed by its amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventItemPanel : MonoBehaviour {
	public Text rewardText;

	public void Init(EventItemConfig eventItemConfig){
		// Example: Gold prints as "Gold x1,000". These names have no LanguageLocalize entry, so
		// they print unchanged.
		rewardText.text = string.Format ("{0} x{1}", LanguageLocalize.Get (eventItemConfig.name), GameUtil.FormatInteger (eventItemConfig.amount));
	}
}
