/*
 * Holds the player's state in one static instance, me, next to static caches that every screen
 * shares, and switches to the combat scenes. StartWorldMapCombat picks the stage from the current
 * map node, using the world map menu's chosen difficulty as an index into stageIds.
 * currentWorldMapNodeConfig must therefore be set, as a node click does, before that call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GameState {
	public static GameState me;
	public static Dictionary<long, PlayerCharacterData> characters = new Dictionary<long, PlayerCharacterData>();
	public static Dictionary<long, PlayerEquipData> equips = new Dictionary<long, PlayerEquipData>();
	public static Dictionary<long, PlayerSkillData> skills = new Dictionary<long, PlayerSkillData>();
	public static TavernScene currentScene;
	public static WorldMapNodeConfig currentWorldMapNodeConfig;
	public static long eventEndTime;
	public static int currentStageId;

	public string GameAccessToken;
	public TutorialEnum currentTutorialEnum;
	public int Threat;
	public int Fatigue;
	public List<long> playerCharacterIds = new List<long>();
	/// <summary>
	/// Keyed by map node id. NewMapNode reads starsAchievedNormal from it.
	/// </summary>
	public Dictionary<int, PlayerWorldmapNodeCollection> playerWorldMapNodeDetails = new Dictionary<int, PlayerWorldmapNodeCollection>();
	public GuildMember guildMember = new GuildMember();
	public RaidData playerRaidData = new RaidData();
	public int currentRaidLevel;
	/// <summary>
	/// Keyed by item id. ItemPanel shows a missing id as 0.
	/// </summary>
	public Dictionary<int, int> itemAmounts = new Dictionary<int, int>();
	public Dictionary<int, int> completedAchievementTiers = new Dictionary<int, int>();
	public Dictionary<int, Dictionary<int, int>> achievementReqProgress = new Dictionary<int, Dictionary<int, int>>();

	public bool CompletedAchievement(int achievementId, int tier){
		// Any tier below the stored value counts as done. With a stored 2, tiers 0 and 1 are
		// completed and tier 2 is not.
		return completedAchievementTiers.ContainsKey (achievementId) && completedAchievementTiers [achievementId] > tier;
	}

	// A completed tier counts its requirement as reached.
	public int GetAchievementReqProgress(int achievementId, int reqId, int tier){
		if (CompletedAchievement (achievementId, tier)) {
			// Throws if the achievement id or requirement id is missing from
			// AchievementCollection.
			return AchievementCollection.achievementConfigs [achievementId].reqConfigs [reqId].requirementCount;
		}
		if (achievementReqProgress.ContainsKey (achievementId) && achievementReqProgress [achievementId].ContainsKey (reqId)) {
			return achievementReqProgress [achievementId] [reqId];
		}
		return 0;
	}

	public static void StartCombat(int stageId){
		currentStageId = stageId;
		SceneManager.LoadScene ("CombatScene");
	}

	public static void StartWorldMapCombat(){
		// The difficulty's integer value is the index into stageIds, so a node with fewer stages
		// than that index throws.
		StartCombat (currentWorldMapNodeConfig.stageIds [(int)TavernMenuManager.Instance.newWorldMapMenu.currentDifficultyChosen]);
	}

	public static void StartRaidCombat(){
		SceneManager.LoadScene ("RaidCombatScene");
	}
}

public class GuildMember {
	public int guildId;
}
