/*
 * These tests drive the world map through Game.Open, which takes an optional callback that edits
 * the save data and then a sequence of action strings. They check the result through the rendered
 * text from Screen() and through fields on the menu and tavern UI. The cases cover tutorial
 * objectives, zoom, closing, and how the tutorial state advances.
 */
using UnityEngine;
using Xunit;

public class WorldMapTests {
	[Fact]
	public void OpeningBuildsTheObjectiveOfTheTutorialState() {
		Tavern tavern = Game.Open(null, "map");
		string screen = tavern.Screen();

		Assert.Contains("Objectives Title: Objectives", screen);
		Assert.Contains("Node 3 Name: Bandit Camp", screen);
		Assert.Contains("Objective Title: Bandit Camp", screen);
		// Progress is shown as current/target with thousands separators; the 1,100 comes from the
		// default save data, since this test passes no callback.
		Assert.Contains("Requirement 1: Reach 1,250 Power 1,100/1,250", screen);
		Assert.Contains("Requirement 2: Clear Bandit Camp 0/1", screen);
		Assert.Contains("Battle Indicator on: Node 3", screen);
		Assert.Equal("Normal", tavern.manager.newWorldMapMenu.normalText.text);
		Assert.False(tavern.manager.newWorldMapMenu.questInformationPanel.gameObject.activeSelf);
		Assert.True(tavern.manager.tavernUi.worldButtonNotification.activeSelf);
	}

	[Fact]
	public void ZoomScalesTheMapAndLabelsIt() {
		Tavern tavern = Game.Open(null, "map", "zoom");
		// One zoom step sets the scale to 1.4 while the label reads "x 2", so the label is not the
		// scale factor itself.
		Assert.Contains("Map scale: (1.4, 1.4, 1.4)", tavern.Screen());
		Assert.Equal("x 2", tavern.manager.newWorldMapMenu.zoomMultiplierText.text);

		tavern.Perform("unzoom");
		Assert.Equal(Vector3.one, tavern.manager.newWorldMapMenu.scrollContent.transform.localScale);
		Assert.Equal("x 1", tavern.manager.newWorldMapMenu.zoomMultiplierText.text);
	}

	[Fact]
	public void ClosingHidesTheMapAndBringsTheTavernBack() {
		Tavern tavern = Game.Open(null, "map", "close");
		Assert.Contains("Sounds: ui/sfx_ui_cancel", tavern.Screen());
		Assert.False(tavern.manager.newWorldMapMenu.gameObject.activeSelf);
		Assert.True(tavern.manager.tavernUi.gameObject.activeSelf);
	}

	[Fact]
	public void UnlockStateAdvancesOnlyWhenEveryPrerequisiteIsMet() {
		// With Threat 1500 and a hero, the 1_4 unlock state moves on to its clear state while the
		// map opens.
		Game.Open(data => { data["player"]["currentTutorialEnum"] = "MapSystem_WaitingToUnlockStoryBattle1_4"; data["player"]["Threat"] = 1500; Game.AddHero(data); }, "map");
		Assert.Equal(TutorialEnum.MapSystem_WaitingToClearStoryBattle1_4, GameState.me.currentTutorialEnum);

		// The 1_5 unlock state stays put even with Threat 2100 and a hero, so this data does not
		// meet every prerequisite for it.
		Game.Open(data => { data["player"]["currentTutorialEnum"] = "MapSystem_WaitingToUnlockStoryBattle1_5"; data["player"]["Threat"] = 2100; Game.AddHero(data); }, "map");
		Assert.Equal(TutorialEnum.MapSystem_WaitingToUnlockStoryBattle1_5, GameState.me.currentTutorialEnum);
	}

	[Fact]
	public void AchievementAloneTitlesTheObjective() {
		string screen = Game.Open(data => data["player"]["currentTutorialEnum"] = "MapSystem_WaitingToWin1PvP", "map").Screen();
		Assert.Contains("Objective Title: Win 1 PvP battle", screen);
		Assert.Contains("Requirement 1: In Progress 0/1", screen);
		Assert.DoesNotContain("Requirement 2", screen);
	}

	[Fact]
	public void StateWithoutAchievementShowsNoObjectives() {
		// The "None" state has no objective, so the label, the absent indicator and the turned-off
		// world button notification all follow from it.
		Tavern tavern = Game.Open(data => data["player"]["currentTutorialEnum"] = "None", "map");
		string screen = tavern.Screen();
		Assert.Contains("No Objectives Label: No Objectives", screen);
		Assert.DoesNotContain("Objective Title", screen);
		Assert.DoesNotContain("Battle Indicator", screen);
		Assert.False(tavern.manager.tavernUi.worldButtonNotification.activeSelf);
	}

	[Fact]
	public void EachOpeningStartsFromNoObjectiveAndShowsTheIndicatorAgain() {
		Tavern tavern = Game.Open(data => data["player"]["Threat"] = 1300, "map", "close");
		// The state is changed in memory after closing, so the next open must rebuild the
		// objective from it rather than reuse the earlier one.
		GameState.me.currentTutorialEnum = TutorialEnum.MapSystem_WaitingToWin1PvP;
		tavern.Perform("map");
		Assert.Equal(0, tavern.manager.newWorldMapMenu.objectiveQuestId);
		Assert.Equal(0, tavern.manager.newWorldMapMenu.objectiveMapNodeId);
		Assert.DoesNotContain("Battle Indicator on", tavern.Screen());
		// Node details still open when no objective points at the node.
		tavern.Perform("node:3");
		Assert.Contains("Node Description: Bandits rebuild their camp each night.", tavern.Screen());

		tavern.Perform("close");
		// Reopening with a battle state brings the indicator back, on node 1 this time.
		GameState.me.currentTutorialEnum = TutorialEnum.MapSystem_WaitingToClearStoryBattle1_1;
		tavern.Perform("map");
		Assert.Contains("Battle Indicator on: Node 1", tavern.Screen());
	}
}
