/*
 * A static table of achievements keyed by the ids in Constants. Every entry here has exactly one
 * requirement, id 1, with the count it needs. GameState.GetAchievementReqProgress reads
 * requirementCount from this table once a tier is completed, so any achievement id and requirement
 * id it is asked about must be present here.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementReqConfig {
	public int requirementCount;
}

public class AchievementConfig {
	public string description;
	public List<int> reqIds = new List<int>();
	public Dictionary<int, AchievementReqConfig> reqConfigs = new Dictionary<int, AchievementReqConfig>();

	/// <summary>
	/// Adds reqId to both reqIds and reqConfigs. Dictionary.Add would throw on a duplicate key, but
	/// a new object has no entries yet.
	/// </summary>
	public AchievementConfig(string description, int reqId, int requirementCount){
		this.description = description;
		reqIds.Add (reqId);
		reqConfigs.Add (reqId, new AchievementReqConfig { requirementCount = requirementCount });
	}
}

public class AchievementCollection {
	/// <summary>
	/// "Clear 2 quests" is the only entry whose count is above 1.
	/// </summary>
	public static Dictionary<int, AchievementConfig> achievementConfigs = new Dictionary<int, AchievementConfig> {
		{ Constants.TUTORIAL_CLEAR_STORY_1_1_ACHIEVEMENT_ID, new AchievementConfig ("Clear Forest Road", 1, 1) },
		{ Constants.TUTORIAL_CLEAR_STORY_1_2_ACHIEVEMENT_ID, new AchievementConfig ("Clear Bandit Camp", 1, 1) },
		{ Constants.TUTORIAL_CLEAR_2_QUESTS_ACHIEVEMENT_ID, new AchievementConfig ("Clear 2 quests", 1, 2) },
		{ Constants.TUTORIAL_CLEAR_1_PVP_ACHIEVEMENT_ID, new AchievementConfig ("Win 1 PvP battle", 1, 1) },
		{ Constants.TUTORIAL_CLEAR_STORY_1_3_ACHIEVEMENT_ID, new AchievementConfig ("Clear Old Bridge", 1, 1) },
		{ Constants.STORY_BATTLE_1_4_ACHIEVEMENT_ID, new AchievementConfig ("Clear Crystal Mines", 1, 1) },
		{ Constants.STORY_BATTLE_1_5_ACHIEVEMENT_ID, new AchievementConfig ("Clear Floating Flagon", 1, 1) },
		{ Constants.STORY_BATTLE_1_6_ACHIEVEMENT_ID, new AchievementConfig ("Clear Goblin Den", 1, 1) },
		{ Constants.STORY_BATTLE_1_7_ACHIEVEMENT_ID, new AchievementConfig ("Clear Haunted Keep", 1, 1) },
		{ Constants.STORY_BATTLE_2_1_ACHIEVEMENT_ID, new AchievementConfig ("Clear Desert Gate", 1, 1) },
		{ Constants.STORY_BATTLE_2_2_ACHIEVEMENT_ID, new AchievementConfig ("Clear Sand Temple", 1, 1) },
		{ Constants.STORY_BATTLE_2_3_ACHIEVEMENT_ID, new AchievementConfig ("Clear Oasis Ambush", 1, 1) },
		{ Constants.STORY_BATTLE_2_4_ACHIEVEMENT_ID, new AchievementConfig ("Clear Sun Palace", 1, 1) }
	};
}
