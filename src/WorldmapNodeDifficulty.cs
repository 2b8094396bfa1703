/*
 * Each difficulty button of a node's quest panel can be shown locked, idle or selected; a press
 * clears every button through the panel, highlights this one and records its difficulty on the
 * world map menu.
 */
using UnityEngine;
using UnityEngine.UI;

public enum WorldmapNodeDifficultyEnum {
	Normal,
	Hard,
	Expert
}

public class WorldmapNodeDifficulty : MonoBehaviour {
	public WorldmapNodeDifficultyEnum difficulty;
	public QuestInformationPanel questInformationPanel;
	public Button button;
	public GameObject selectedHighlight;
	public GameObject threeStarMark;

	public void setLocked(){
		button.interactable = false;
		selectedHighlight.SetActive (false);
	}

	public void setNotSelected(){
		button.interactable = true;
		selectedHighlight.SetActive (false);
	}

	public void setSelected(){
		button.interactable = true;
		selectedHighlight.SetActive (true);
	}

	public void hasThreeStarAchieved(bool isAchieved){
		threeStarMark.SetActive (isAchieved);
	}

	public void onPress(){
		// Reset first, then select, so this button ends up as the highlighted one.
		questInformationPanel.setAllDifficultyButtonsNotSelected ();
		setSelected ();
		// Reached through the static Instance, which TavernMenuManager sets in Awake.
		TavernMenuManager.Instance.newWorldMapMenu.currentDifficultyChosen = difficulty;
	}
}
