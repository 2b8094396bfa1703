/*
 * Drives the world map screen: it sets up the map nodes and localized labels, toggles a zoom scale
 * on the scrolling content, and on close hands control back to the tavern UI. Each time the menu
 * is shown, checkTutorial reads the player's current tutorial state and maps it to an objective
 * quest, a map node and an achievement. From those it builds a WorldMapObjective whose
 * requirements compare hero count, Threat and achievement progress against targets, then moves the
 * battle indicator to the node and fills the first objective panel. A separate switch turns the
 * tavern's world-button notification on or off for the same family of tutorial states.
 * PlayerWorldmapNodeCollection only holds per-difficulty star and reward counters.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Init runs the node setup and the notification check, while ShowMenu refreshes text, node
/// indicators and the objective panel every time the menu opens, ending with checkTutorial.
/// </summary>
public class NewWorldMapMenu : Menu {
	public GameObject scrollContent;

	public QuestInformationPanel questInformationPanel;

	public Text zoomMultiplierText;

	/// <summary>
	/// Each node is initialized, relocalized and given its battle indicator by this menu, and
	/// checkTutorial searches this list by mapNodeID to place the objective indicator.
	/// </summary>
	public List<NewMapNode> mapNodeList;

	public WorldmapNodeDifficultyEnum currentDifficultyChosen;

	public Text backButtonText;

	public Text normalText;
	public Text hardText;
	public Text expertText;
	public Text battleText;

	[Header("Ui - Objective Panel Ui")]
	public GameObject objectivePanelUi;
	public Text objectiveTitleText;
	public Transform objectivePanelContainer;
	/// <summary>
	/// Only element 0 is ever filled, by InitObjectivePanels, so the list needs at least one entry
	/// before an objective is shown.
	/// </summary>
	public List<WorldMapObjectivePanel> objectivePanels;
	public Text noObjectiveText;
	/// <summary>
	/// checkTutorial overwrites its anchoredPosition with the objective node's anchoredPosition and
	/// toggles its active state.
	/// </summary>
	public RectTransform battleIndicatorHolder;

	/// <summary>
	/// Written by checkTutorial and readable from outside; both are reset to 0 at the start of each
	/// call.
	/// </summary>
	public int objectiveQuestId;
	public int objectiveMapNodeId;

	/// <summary>
	/// Targets compared against GameState.me.Threat in checkTutorial. The requirement labels such
	/// as "Reach 1,250 Power" are separate string literals, so changing a value here leaves the
	/// displayed number unchanged.
	/// </summary>
	private const int threatRequiredBeforeBanditCamp = 1250;
	private const int threatRequiredBeforeCrystalMines = 1500;
	private const int threatRequiredBeforeFloatingFlagon = 2000;
	private const int threatRequiredToUnlock2_1 = 3000;
	private const int threatRequiredToUnlock2_2 = 4000;
	private const int threatRequiredToUnlock2_3 = 5000;
	// Use this for initialization
	public override void Init(MenuManager menuManager){
		base.Init (menuManager);

		scrollContent.transform.localScale = new Vector3 (1, 1, 1);

		foreach(NewMapNode node in mapNodeList){
			node.Init();
		}

		// Only the outer panel is activated here; checkTutorial later decides between the panel
		// container and the "No Objectives" text.
		objectivePanelUi.SetActive (true);

		CheckWorldButtonNotification ();
	}

	/// <summary>
	/// Nodes are relocalized first, then the menu's own labels; ShowMenu calls this on every show,
	/// so a language change takes effect the next time the menu opens.
	/// </summary>
	public override void UpdateLocale(){
		base.UpdateLocale();
		foreach(NewMapNode node in mapNodeList){
			node.UpdateLocale();
		}

		objectiveTitleText.text = LanguageLocalize.Get("Objectives");
		noObjectiveText.text = LanguageLocalize.Get("No Objectives");

		backButtonText.text = LanguageLocalize.Get("Back");

		normalText.text = LanguageLocalize.Get("WORLDMAP_NORMAL");
		hardText.text = LanguageLocalize.Get("WORLDMAP_HARD");
		expertText.text = LanguageLocalize.Get("WORLDMAP_EXPERT");

		battleText.text = LanguageLocalize.Get("WORLDMAP_BATTLE");
	}

	/// <summary>
	/// The order matters for the objective display: labels are localized and node indicators are
	/// set up before checkTutorial positions the objective indicator and fills the panel.
	/// </summary>
	public override void ShowMenu(){
		base.ShowMenu ();

		UpdateLocale ();

		foreach(NewMapNode node in mapNodeList){
			node.SetupBattleIndicator();
		}

		questInformationPanel.hide ();

		checkTutorial ();
	}

	/// <summary>
	/// Only the content's scale and the label change. True scales all three axes by 1.4 and false
	/// restores 1; the "x 2" and "x 1" texts are set independently of the scale values.
	/// </summary>
	public void setZoom(bool isZoom){
		if(isZoom){
			zoomMultiplierText.text = "x 2";

			scrollContent.transform.localScale = new Vector3 (1.4f, 1.4f, 1.4f);
		} else{
			zoomMultiplierText.text = "x 1";

			scrollContent.transform.localScale = new Vector3 (1, 1, 1);
		}
	}

	/// <summary>
	/// Plays the cancel sound, hides this menu with the "MenuHide" argument, then reactivates the
	/// tavern UI object.
	/// </summary>
	public void OnCloseButtonClick() {
		AudioSystem.PlaySFX ("ui/sfx_ui_cancel", false);
		CloseMenu("MenuHide"); 
		TavernMenuManager.Instance.tavernUi.gameObject.SetActive (true);
	}

	/// <summary>
	/// Rebuilds the objective panel for the current tutorial state. objectiveQuestId and
	/// objectiveMapNodeId start from 0, so states that don't assign them (the 1_2 unlock and
	/// PvP states, and any unlisted state) have no objective quest or node.
	/// </summary>
	public void checkTutorial(){
		objectiveQuestId = 0;
		objectiveMapNodeId = 0;

		WorldMapObjective newWorldMapObjective = null;
		// Zero means no achievement; the panel is filled only when this is nonzero and present in
		// AchievementCollection.achievementConfigs.
		int achievementIdToCheck = 0;

		// Each Unlock state and its matching Clear state build the same requirements and targets.
		// Only the Unlock variant also asks TutorialManager to play the Clear state once the
		// objective reports its prerequisites completed.
		switch (GameState.me.currentTutorialEnum) {
		case TutorialEnum.MapSystem_Intro:
		case TutorialEnum.MapSystem_BeforeStoryBattle1_1:
		case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_1:
			objectiveQuestId = Constants.STORY_BATTLE_1_1_QUEST_ID;
			achievementIdToCheck = Constants.TUTORIAL_CLEAR_STORY_1_1_ACHIEVEMENT_ID;
			objectiveMapNodeId = 1;
			break;
		case TutorialEnum.MapSystem_BeforeStoryBattle1_2:
		case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_2:
			newWorldMapObjective = new WorldMapObjective();
			// Arguments are label, current value, target and a flag; every hero-count and Threat
			// requirement passes true, and only the achievement requirement added later passes
			// false.
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Reach 1,250 Power", GameState.me.Threat, threatRequiredBeforeBanditCamp, true));

			objectiveQuestId = Constants.STORY_BATTLE_1_2_QUEST_ID;
			objectiveMapNodeId = 3;
			achievementIdToCheck = Constants.TUTORIAL_CLEAR_STORY_1_2_ACHIEVEMENT_ID;
			break;
		case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle1_2:
			achievementIdToCheck = Constants.TUTORIAL_CLEAR_2_QUESTS_ACHIEVEMENT_ID;
			break;
		case TutorialEnum.MapSystem_WaitingToWin1PvP:
			achievementIdToCheck = Constants.TUTORIAL_CLEAR_1_PVP_ACHIEVEMENT_ID;
			break;
		case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle1_5:
			newWorldMapObjective = new WorldMapObjective();
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Hire a 5th Hero", GameState.me.playerCharacterIds.Count, 5, true));
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Reach 2,000 Power", GameState.me.Threat, threatRequiredBeforeFloatingFlagon, true));

			// This check runs before the achievement requirement is appended, so only the hero
			// count and Threat entries take part. For example, 5 heroes and a Threat of 2,100 are
			// passed as 5 against 5 and 2100 against 2000.
			if (newWorldMapObjective.HasCompletedPrerequisites () && TutorialManager.Instance != null) {
				TutorialManager.Instance.PlayTutorial (TutorialEnum.MapSystem_WaitingToClearStoryBattle1_5);
			}


			objectiveQuestId = Constants.STORY_BATTLE_1_5_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_1_5_ACHIEVEMENT_ID;
			// The quest id is nonzero, so the indicator loop below searches for a node whose
			// mapNodeID is 0.
			objectiveMapNodeId = 0;
			break;
		case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_5:
			newWorldMapObjective = new WorldMapObjective();
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Hire a 5th Hero", GameState.me.playerCharacterIds.Count, 5, true));
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Reach 2,000 Power", GameState.me.Threat, threatRequiredBeforeFloatingFlagon, true));
			
			objectiveQuestId = Constants.STORY_BATTLE_1_5_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_1_5_ACHIEVEMENT_ID;
			objectiveMapNodeId = 0;
			break;
		case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_6:
			objectiveQuestId = Constants.STORY_BATTLE_1_6_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_1_6_ACHIEVEMENT_ID;
			objectiveMapNodeId = 4;
			break;
		case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_7:
			objectiveQuestId = Constants.STORY_BATTLE_1_7_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_1_7_ACHIEVEMENT_ID;
			objectiveMapNodeId = 6;
			break;
		case TutorialEnum.MapSystem_BeforeStoryBattle1_3:
		case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_3:
			objectiveQuestId = Constants.STORY_BATTLE_1_3_QUEST_ID;
			achievementIdToCheck = Constants.TUTORIAL_CLEAR_STORY_1_3_ACHIEVEMENT_ID;
			objectiveMapNodeId = 0;
			break;
		case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle1_4:
			newWorldMapObjective = new WorldMapObjective();
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Hire a 4th Hero", GameState.me.playerCharacterIds.Count, 4, true));
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Reach 1,500 Power", GameState.me.Threat, threatRequiredBeforeCrystalMines, true));

			if (newWorldMapObjective.HasCompletedPrerequisites () && TutorialManager.Instance != null) {
				TutorialManager.Instance.PlayTutorial (TutorialEnum.MapSystem_WaitingToClearStoryBattle1_4);
			}

			objectiveQuestId = Constants.STORY_BATTLE_1_4_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_1_4_ACHIEVEMENT_ID;
			// For example, in this state and its Clear counterpart the panel ends up with three
			// lines: the hero count against 4, Threat against 1,500, and the achievement progress
			// line.
			objectiveMapNodeId = 7;
			break;
		case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_4:
			newWorldMapObjective = new WorldMapObjective();
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Hire a 4th Hero", GameState.me.playerCharacterIds.Count, 4, true));
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Reach 1,500 Power", GameState.me.Threat, threatRequiredBeforeCrystalMines, true));

			objectiveQuestId = Constants.STORY_BATTLE_1_4_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_1_4_ACHIEVEMENT_ID;
			objectiveMapNodeId = 7;
			break;
		case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle2_1:
			newWorldMapObjective = new WorldMapObjective();
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Reach 3,000 Power", GameState.me.Threat, threatRequiredToUnlock2_1, true));

			if (newWorldMapObjective.HasCompletedPrerequisites () && TutorialManager.Instance != null) {
				TutorialManager.Instance.PlayTutorial (TutorialEnum.MapSystem_WaitingToClearStoryBattle2_1);
			}

			objectiveQuestId = Constants.STORY_BATTLE_2_1_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_2_1_ACHIEVEMENT_ID;
			objectiveMapNodeId = 9;
			break;
		case TutorialEnum.MapSystem_WaitingToClearStoryBattle2_1:
			newWorldMapObjective = new WorldMapObjective();
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Reach 3,000 Power", GameState.me.Threat, threatRequiredToUnlock2_1, true));

			objectiveQuestId = Constants.STORY_BATTLE_2_1_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_2_1_ACHIEVEMENT_ID;
			objectiveMapNodeId = 9;
			break;
		case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle2_2:
			newWorldMapObjective = new WorldMapObjective();
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Reach 4,000 Power", GameState.me.Threat, threatRequiredToUnlock2_2, true));

			if (newWorldMapObjective.HasCompletedPrerequisites () && TutorialManager.Instance != null) {
				TutorialManager.Instance.PlayTutorial (TutorialEnum.MapSystem_WaitingToClearStoryBattle2_2);
			}

			objectiveQuestId = Constants.STORY_BATTLE_2_2_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_2_2_ACHIEVEMENT_ID;
			objectiveMapNodeId = 19;
			break;
		case TutorialEnum.MapSystem_WaitingToClearStoryBattle2_2:
			newWorldMapObjective = new WorldMapObjective();
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Reach 4,000 Power", GameState.me.Threat, threatRequiredToUnlock2_2, true));

			objectiveQuestId = Constants.STORY_BATTLE_2_2_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_2_2_ACHIEVEMENT_ID;
			objectiveMapNodeId = 19;
			break;
		case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle2_3:
			newWorldMapObjective = new WorldMapObjective();
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Reach 5,000 Power", GameState.me.Threat, threatRequiredToUnlock2_3, true));

			if (newWorldMapObjective.HasCompletedPrerequisites () && TutorialManager.Instance != null) {
				TutorialManager.Instance.PlayTutorial (TutorialEnum.MapSystem_WaitingToClearStoryBattle2_3);
			}

			objectiveQuestId = Constants.STORY_BATTLE_2_3_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_2_3_ACHIEVEMENT_ID;
			objectiveMapNodeId = 20;
			break;
		case TutorialEnum.MapSystem_WaitingToClearStoryBattle2_3:
			newWorldMapObjective = new WorldMapObjective();
			newWorldMapObjective.worldMapObjectiveRequirements.Add(new WorldMapObjectiveRequirement("Reach 5,000 Power", GameState.me.Threat, threatRequiredToUnlock2_3, true));

			objectiveQuestId = Constants.STORY_BATTLE_2_3_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_2_3_ACHIEVEMENT_ID;
			objectiveMapNodeId = 20;
			break;
		case TutorialEnum.MapSystem_WaitingToClearStoryBattle2_4:
			objectiveQuestId = Constants.STORY_BATTLE_2_4_QUEST_ID;
			achievementIdToCheck = Constants.STORY_BATTLE_2_4_ACHIEVEMENT_ID;
			objectiveMapNodeId = 20;
			break;
		}
		
		// Indicator placement and the quest title depend only on the quest id, not on whether the
		// achievement lookup below succeeds.
		if (objectiveQuestId != 0) {
			foreach(NewMapNode mapNode in mapNodeList){
				// The first node with a matching id wins and shows the indicator. If none matches,
				// the indicator keeps its previous position and visibility.
				if(mapNode.mapNodeID == objectiveMapNodeId){
					battleIndicatorHolder.anchoredPosition = mapNode.gameObject.GetComponent<RectTransform>().anchoredPosition;
					battleIndicatorHolder.gameObject.SetActive(true);
					break;
				}
			}
		
			// The objective title comes from this quest config, so objectiveQuestId is expected to
			// be a key of AreaCollection.questConfigs here.
			QuestConfig questConfig = AreaCollection.questConfigs [objectiveQuestId];

			// States such as 1_1, 1_3, 1_6, 1_7 and 2_4 add no requirements, so their objective is
			// created here with only a title.
			if (newWorldMapObjective == null) {
				newWorldMapObjective = new WorldMapObjective ();
			}

			newWorldMapObjective.name = questConfig.name;
		} else {
			battleIndicatorHolder.gameObject.SetActive(false);
		}

		// When this fails, the container is hidden and "No Objectives" is shown, even if a quest
		// id was set and the indicator was shown above.
		if (achievementIdToCheck != 0 && AchievementCollection.achievementConfigs.ContainsKey (achievementIdToCheck)) {
			AchievementConfig achievementConfig = AchievementCollection.achievementConfigs [achievementIdToCheck];

			// Only the first requirement id listed on the achievement is tracked. Its progress is
			// read from GameState and its target comes from that requirement's requirementCount.
			int achievementRequirementIndex = achievementConfig.reqIds [0];

			int achievementRequirementProgress = GameState.me.GetAchievementReqProgress (achievementIdToCheck, achievementRequirementIndex, 0);
			int achievementRequirementTarget = achievementConfig.reqConfigs [achievementRequirementIndex].requirementCount;

			string reqDescription;
			// This branch is reached only when no quest id was set, as in the 1_2 unlock and PvP
			// states. There the achievement description becomes the title and the single
			// requirement line reads "In Progress".
			if (newWorldMapObjective == null) {
				//we only have the achievement progress requirement:
				
				newWorldMapObjective = new WorldMapObjective ();
				newWorldMapObjective.name = LanguageLocalize.Get (achievementConfig.description);

				reqDescription = LanguageLocalize.Get ("In Progress");
			} else {
				// With a quest-titled objective, the achievement description becomes the label of
				// the progress line instead.
				reqDescription = LanguageLocalize.Get (achievementConfig.description);
			}

			// Appended last, so it always comes after any hero-count or Threat requirements.
			newWorldMapObjective.worldMapObjectiveRequirements.Add (new WorldMapObjectiveRequirement (reqDescription, achievementRequirementProgress, achievementRequirementTarget, false));

			// The panel always receives the objective built in this call, including when the check
			// below fails.
			InitObjectivePanels(newWorldMapObjective);
			objectivePanelContainer.gameObject.SetActive(true);
			noObjectiveText.gameObject.SetActive(false);

			// Runs after the indicator and panel are already set for this call. The zeroed ids
			// affect later readers of these fields.
			if (!newWorldMapObjective.HasCompletedPrerequisites ()) {

				objectiveQuestId = 0;
				objectiveMapNodeId = 0;
			}

		} else {
			objectivePanelContainer.gameObject.SetActive(false);
			noObjectiveText.gameObject.SetActive(true);
		}
	}

	private void InitObjectivePanels(WorldMapObjective worldMapObjective){
		
		objectivePanels [0].Init (worldMapObjective);
	}

	/// <summary>
	/// For each tutorial state listed here the tavern's world-button notification is switched on,
	/// and for any other state it is switched off. The list includes MapSystem_IntroPvp and
	/// Gacha_GachaIntro8, which checkTutorial has no case for. In this file it is called only from
	/// Init.
	/// </summary>
	public void CheckWorldButtonNotification(){
		switch (GameState.me.currentTutorialEnum) {
			case TutorialEnum.MapSystem_Intro:
			case TutorialEnum.MapSystem_BeforeStoryBattle1_1:
			case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_1:
			case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle1_2:

			case TutorialEnum.MapSystem_BeforeStoryBattle1_2:
			case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_2:
			case TutorialEnum.MapSystem_IntroPvp:
			case TutorialEnum.MapSystem_WaitingToWin1PvP:
			case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle1_5:
			case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_5:
			case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_6:
			case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_7:


			case TutorialEnum.MapSystem_BeforeStoryBattle1_3:
			case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_3:
			case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle1_4:
			case TutorialEnum.MapSystem_WaitingToClearStoryBattle1_4:
			case TutorialEnum.MapSystem_WaitingToClearStoryBattle2_1:
			case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle2_1:
			case TutorialEnum.MapSystem_WaitingToClearStoryBattle2_2:
			case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle2_2:
			case TutorialEnum.MapSystem_WaitingToClearStoryBattle2_3:
			case TutorialEnum.MapSystem_WaitingToUnlockStoryBattle2_3:
			case TutorialEnum.Gacha_GachaIntro8:
			case TutorialEnum.MapSystem_WaitingToClearStoryBattle2_4:

				TavernMenuManager.Instance.tavernUi.worldButtonNotification.SetActive (true);
				break;
			default:
				TavernMenuManager.Instance.tavernUi.worldButtonNotification.SetActive (false);
				break;

		}
	}
}


/// <summary>
/// A MonoBehaviour holding stars achieved and rewards claimed, one pair per difficulty: normal,
/// hard and expert. It has no behavior of its own.
/// </summary>
public class PlayerWorldmapNodeCollection:MonoBehaviour{


	public int starsAchievedNormal;
	public int starsAchievedHard;
	public int starsAchievedExpert;
	public int rewards_Claimed_Normal;
	public int rewards_Claimed_Hard;
	public int rewards_Claimed_Expert;
}
