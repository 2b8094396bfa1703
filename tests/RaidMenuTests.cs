/*
 * Opens the raid menu against the local test server and checks the screen text and static game
 * state: rewards and teammates shown, which teammate characters are loaded, when the level
 * dropdown is offered, how the server stores the chosen level, how failures show the error
 * dialogue, and which party an embark starts.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

public class RaidMenuTests {
	[Fact]
	public void OpeningShowsRewardsDragonAndTeammates() {
		Tavern tavern = Game.Open(null, "raid");
		string screen = tavern.Screen();
		// Carriage returns are removed so the multi-line check passes with either line ending.
		Assert.Contains("Reward Text: Dragon Scale x5\nReward Text: Gold x1,000\nReward Text: Gems x50", screen.Replace("\r", ""));
		Assert.Contains("Event Currency Amount: 1,250", screen);
		Assert.True(tavern.manager.raidMenu.raidEmbarkButton.interactable);
		Assert.Contains("Main Portrait Image: selfie 11", screen);
		Assert.Contains("Teammate 1 Image: selfie 22", screen);
		Assert.Contains("Teammate 1 Name: Elke", screen);
		Assert.Contains("Teammate 2 Image: selfie 31", screen);
		Assert.Contains("Level Dropdown: Level 1 | Level 2 | Level 3", screen);
		// At full HP the dropdown selects the highest level and tells the server.
		Assert.Contains("Dragon Name: Dragon (Level 3)", screen);
		Assert.Contains("Dragon HP: HP Remaining: 50,000/50,000", screen);
		// The server's stored level shows the dropdown's choice was sent.
		Assert.Equal(3, (int)Tavern.server.data["players"]["token-anna"]["raid_level"]);
		Assert.DoesNotContain("[Blocker]", screen);
	}

	[Fact]
	public void EmbarkIsLockedOnceTheEventEnds() {
		// With the event end time set to 0, embark is locked even without opening the raid menu.
		Assert.False(Game.Open(data => data["eventEndTime"] = 0).manager.raidMenu.raidEmbarkButton.interactable);
	}

	[Fact]
	public void TeammatesBringTheirMainCharacterOnly() {
		Game.Open(null, "raid");
		List<long> teammates = GameState.me.playerRaidData.teammatesCharactersIDList;
		// The first two slots hold the guild teammates' characters in order; the test accepts
		// either 12 or 13 for the third, filled from the player's own characters.
		Assert.Equal(new long[] { 22, 31 }, teammates.GetRange(0, 2));
		Assert.Contains(teammates[2], new long[] { 12, 13 });
		Assert.Equal(new long[] { 2, 3, 4 }, GameState.me.playerRaidData.teammatesIDList);
		// Only the teammates' main characters are loaded: character 21 is not, and the static
		// tables hold only the equipment and skills those characters use.
		Assert.False(GameState.characters.ContainsKey(21));
		Assert.Equal(new long[] { 501 }, GameState.equips.Keys);
		Assert.Equal(new long[] { 601, 603 }, GameState.skills.Keys);
		Assert.Equal(501, GameState.characters[22].equipments[0].id);
	}

	[Fact]
	public void DropdownIsOfferedOnlyAtFullHp() {
		// At 0.4567 of the level 2 maximum of 25,000, HP reads 11,417, the 11,417.5 product
		// rounded down; the level:1 action changes nothing, so the server keeps level 2.
		Tavern tavern = Game.Open(data => data["server"]["players"]["token-anna"]["raid_hp_percent_left"] = 0.4567, "raid", "level:1");
		string screen = tavern.Screen();
		Assert.DoesNotContain("Level Dropdown", screen);
		Assert.Contains("Raid Level: Level 2", screen);
		Assert.Contains("Dragon HP: HP Remaining: 11,417/25,000", screen);
		Assert.Equal(2, (int)Tavern.server.data["players"]["token-anna"]["raid_level"]);

		Tavern.server.data["players"]["token-anna"]["raid_hp_percent_left"] = 1.0;
		// Once HP is back to full, reopening the menu offers the dropdown again.
		tavern.manager.raidMenu.ShowMenu();
		Assert.Contains("Level Dropdown: Level 1 | Level 2 | Level 3", tavern.Screen());
	}

	[Fact]
	public void TeammateWithoutDataIsLeftOutWhenThePlayerOwnsOnlyMainCharacters() {
		// RemoveRange(1, 2) drops the second and third characters; running on a task with a
		// 10-second limit makes a hang fail the test instead of stalling the run.
		Task<Tavern> opening = Task.Run(() => Game.Open(data => data["characters"].AsArray().RemoveRange(1, 2), "raid"));
		Assert.True(opening.Wait(10000));
		Assert.Equal(new long[] { 22, 31 }, GameState.me.playerRaidData.teammatesCharactersIDList);
	}

	[Fact]
	public void LevelChangeIsStoredByTheServerAndFollowed() {
		Tavern tavern = Game.Open(null, "raid", "level:1");
		Assert.Contains("Dragon Name: Dragon (Level 1)", tavern.Screen());
		// Level 1 at full HP has 10,000 HP.
		Assert.Contains("Dragon HP: HP Remaining: 10,000/10,000", tavern.Screen());

		// Reopening below full HP shows the server's stored level 1 rather than the highest level.
		Tavern.server.data["players"]["token-anna"]["raid_hp_percent_left"] = 0.5;
		tavern.manager.raidMenu.ShowMenu();
		Assert.Contains("Dragon Name: Dragon (Level 1)", tavern.Screen());
	}

	[Fact]
	public void RefusedLevelIsReportedNotApplied() {
		Tavern tavern = Game.Open(null, "raid");
		// The server now refuses level 2, so the menu reports an error and keeps level 3.
		Tavern.server.data["players"]["token-anna"]["max_raid_level"] = 1;
		tavern.Perform("level:2");
		Assert.Contains("Message: Error start combat", tavern.Screen());
		Assert.Contains("Dragon Name: Dragon (Level 3)", tavern.Screen());
		Assert.Equal(3, GameState.me.playerRaidData.raidLevel);
	}

	[Fact]
	public void FailedRequestShowsTheErrorDialogueAndRetrySendsItAgain() {
		Tavern tavern = Game.Open();
		// Port 1 on localhost is used so the request fails and the error path runs.
		NetworkManager.serverUrl = "http://localhost:1/";
		tavern.Perform("raid");
		Assert.Contains("Message: Error start combat", tavern.Screen());
		Assert.DoesNotContain("Teammate 1 Name", tavern.Screen());

		NetworkManager.serverUrl = Tavern.server.url;
		// Retry resends the request to the working server, closes the dialogue and fills in the
		// teammates.
		tavern.Perform("retry");
		Assert.False(tavern.manager.messageDialogue.gameObject.activeSelf);
		Assert.Contains("Teammate 1 Name: Elke", tavern.Screen());
	}

	[Fact]
	public void EmbarkStartsTheRaidWithTeammatesAndTheFirstCharacter() {
		Tavern tavern = Game.Open(null, "raid", "raid-embark");
		// The party lists the teammates' characters, then the third slot's 12 or 13, then the
		// player's first character, 11.
		Assert.Matches("Scene: RaidCombatScene, party 22, 31, 1[23], 11", tavern.Screen());
	}

	[Fact]
	public void EmbarkAtThePenaltyAsksFirst() {
		// With fatigue 90, the confirm menu opens while the blocker and tavern UI stay hidden.
		Tavern tavern = Game.Open(data => data["player"]["Fatigue"] = 90, "raid", "raid-embark");
		Assert.True(tavern.manager.confirmFatigueMenu.gameObject.activeSelf);
		Assert.False(tavern.manager.blocker.gameObject.activeSelf);
		Assert.False(tavern.manager.tavernUi.gameObject.activeSelf);

		tavern.Perform("accept");
		Assert.Contains("Scene: RaidCombatScene", tavern.Screen());
	}

	[Fact]
	public void EmbarkingAgainAfterCancellingAddsTheFirstCharacterOnce() {
		Tavern tavern = Game.Open(data => data["player"]["Fatigue"] = 90, "raid", "raid-embark", "cancel", "raid-embark", "accept");
		// The pattern requires a line break right after 11, so a second 11 added by the earlier
		// cancelled embark would fail it.
		Assert.Matches("Scene: RaidCombatScene, party 22, 31, 1[23], 11\\r?\\n", tavern.Screen());
	}
}
