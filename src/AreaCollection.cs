/*
 * A static table that maps the story quest ids in Constants to a name and an ordered list of stage
 * ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestConfig {
	public string name;
	public int[] stageIds;

	/// <summary>
	/// params lets a caller pass one or more stage ids. Old Bridge, for example, has the single
	/// stage 10301.
	/// </summary>
	public QuestConfig(string name, params int[] stageIds){
		this.name = name;
		this.stageIds = stageIds;
	}
}

public class AreaCollection {
	/// <summary>
	/// Keys are the quest ids in Constants, so a quest missing from this table has no name or
	/// stages.
	/// </summary>
	public static Dictionary<int, QuestConfig> questConfigs = new Dictionary<int, QuestConfig> {
		{ Constants.STORY_BATTLE_1_1_QUEST_ID, new QuestConfig ("Forest Road", 10101, 10102) },
		{ Constants.STORY_BATTLE_1_2_QUEST_ID, new QuestConfig ("Bandit Camp", 10201, 10202) },
		{ Constants.STORY_BATTLE_1_3_QUEST_ID, new QuestConfig ("Old Bridge", 10301) },
		{ Constants.STORY_BATTLE_1_4_QUEST_ID, new QuestConfig ("Crystal Mines", 10401, 10402) },
		{ Constants.STORY_BATTLE_1_5_QUEST_ID, new QuestConfig ("Floating Flagon", 10501) },
		{ Constants.STORY_BATTLE_1_6_QUEST_ID, new QuestConfig ("Goblin Den", 10601) },
		{ Constants.STORY_BATTLE_1_7_QUEST_ID, new QuestConfig ("Haunted Keep", 10701) },
		{ Constants.STORY_BATTLE_2_1_QUEST_ID, new QuestConfig ("Desert Gate", 20101) },
		{ Constants.STORY_BATTLE_2_2_QUEST_ID, new QuestConfig ("Sand Temple", 20201) },
		{ Constants.STORY_BATTLE_2_3_QUEST_ID, new QuestConfig ("Oasis Ambush", 20301) },
		{ Constants.STORY_BATTLE_2_4_QUEST_ID, new QuestConfig ("Sun Palace", 20401) }
	};
}
