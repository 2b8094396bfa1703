/*
 * Drives the world map's quest panel through Game.Open actions and checks the text of
 * Tavern.Screen(): whether a node opens as a story battle or as its combat, how difficulty buttons
 * lock and select, and which scene and stage embarking starts.
 */
using Xunit;

public class QuestInformationPanelTests {
	[Fact]
	public void PressOnTheObjectiveNodeShowsTheStoryBattle() {
		// A Threat of 1300 makes node 3 open as a story battle, so no node description is shown.
		string screen = Game.Open(data => data["player"]["Threat"] = 1300, "map", "node:3").Screen();
		Assert.Equal(3, GameState.currentWorldMapNodeConfig.id);
		Assert.Contains("Quest Title: Bandit Camp", screen);
		Assert.Contains("Story Description: Drive the bandits from their camp.", screen);
		Assert.Contains("Environment Preview: env_bandit_camp", screen);
		Assert.DoesNotContain("Node Description", screen);
	}

	[Fact]
	public void PressOnAnotherNodeShowsItsCombatWithLocksByStars() {
		// With the file's own Threat, node 3 shows its combat: Normal pre-selected and starred,
		// Hard open, Expert locked.
		Tavern tavern = Game.Open(null, "map", "node:3");
		string screen = tavern.Screen();
		Assert.Contains("Node Description: Bandits rebuild their camp each night.", screen);
		Assert.Contains("[Normal Selected]", screen);
		Assert.Contains("[Normal Three Stars]", screen);
		Assert.DoesNotContain("(locked Hard)", screen);
		Assert.Contains("(locked Expert)", screen);

		// Node 1 has every difficulty open and Hard starred; node 4 locks both upper levels and
		// has no stars at all.
		tavern.Perform("node:1");
		Assert.DoesNotContain("(locked", tavern.Screen());
		Assert.Contains("[Hard Three Stars]", tavern.Screen());

		tavern.Perform("node:4");
		screen = tavern.Screen();
		Assert.Contains("(locked Hard)", screen);
		Assert.Contains("(locked Expert)", screen);
		Assert.DoesNotContain("Three Stars", screen);
	}

	[Fact]
	public void GivenTitleShowsTheStoryBattleWithItsNodePreview() {
		Tavern tavern = Game.Open(data => data["player"]["Threat"] = 1300, "map");
		// Calls show directly with a title and node id: the title and environment come from node
		// 7, while the story text stays the bandit one.
		tavern.manager.newWorldMapMenu.questInformationPanel.show("Crystal Mines", 7);
		string screen = tavern.Screen();
		Assert.Contains("Quest Title: Crystal Mines", screen);
		Assert.Contains("Story Description: Drive the bandits from their camp.", screen);
		Assert.Contains("Environment Preview: env_crystal_mines", screen);
	}

	[Fact]
	public void DifficultyPressSelectsItAndKeepsTheChoice() {
		// Pressing the locked Expert after Hard leaves Hard as the choice.
		Tavern tavern = Game.Open(null, "map", "node:3", "hard", "expert");
		string screen = tavern.Screen();
		Assert.Contains("[Hard Selected]", screen);
		Assert.DoesNotContain("[Normal Selected]", screen);
		Assert.Contains("(locked Expert)", screen);
		Assert.Equal(WorldmapNodeDifficultyEnum.Hard, tavern.manager.newWorldMapMenu.currentDifficultyChosen);
	}

	[Fact]
	public void EmbarkBelowThePenaltyStartsTheNodeStageAtOnce() {
		// Hard on node 3 picks stage 3002, the second of its stage ids.
		Assert.Contains("Scene: CombatScene, stage 3002", Game.Open(null, "map", "node:3", "hard", "embark").Screen());
	}

	[Fact]
	public void EmbarkAtThePenaltyAsksFirst() {
		// Fatigue exactly at the penalty value opens the confirm menu and hides the tavern UI.
		Tavern tavern = Game.Open(data => data["player"]["Fatigue"] = Constants.FATIGUE_WITH_PENALTY, "map", "node:3", "embark");
		Assert.True(tavern.manager.confirmFatigueMenu.gameObject.activeSelf);
		Assert.False(tavern.manager.tavernUi.gameObject.activeSelf);

		tavern.Perform("cancel");
		Assert.False(tavern.manager.confirmFatigueMenu.gameObject.activeSelf);
		Assert.True(tavern.manager.tavernUi.gameObject.activeSelf);
		Assert.DoesNotContain("Scene:", tavern.Screen());

		// No difficulty was pressed, so Normal stays chosen and accepting starts stage 3001.
		tavern.Perform("embark");
		tavern.Perform("accept");
		Assert.Contains("Scene: CombatScene, stage 3001", tavern.Screen());
	}

	[Fact]
	public void StoryBattleStartsAtTheQuestsFirstStage() {
		// Story mode starts the quest's own first stage, 10201, rather than one of the node's
		// stage ids.
		Assert.Contains("Scene: CombatScene, stage 10201", Game.Open(data => data["player"]["Threat"] = 1300, "map", "node:3", "story").Screen());
	}
}
