/*
 * Fills a panel from an objective: its name as the title and one "description progress/target"
 * line per requirement in the panel's fixed text slots.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WorldMapObjectivePanel : MonoBehaviour {
	public Text titleText;
	public List<Text> requirementTexts;

	public void Init(WorldMapObjective worldMapObjective){
		titleText.text = worldMapObjective.name;
		List<WorldMapObjectiveRequirement> requirements = worldMapObjective.worldMapObjectiveRequirements;
		// Walks the slots, not the requirements: with 3 slots and 2 requirements the third slot is
		// hidden, and requirements past the last slot are never shown.
		for (int i = 0; i < requirementTexts.Count; i++) {
			requirementTexts [i].gameObject.SetActive (i < requirements.Count);
			if (i < requirements.Count) {
				requirementTexts [i].text = string.Format ("{0} {1}/{2}", requirements [i].description, GameUtil.FormatInteger (requirements [i].progress), GameUtil.FormatInteger (requirements [i].target));
			}
		}
	}
}
