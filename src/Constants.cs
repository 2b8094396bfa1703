/*
 * Shared ids and lookup tables: quest ids used as keys in AreaCollection, achievement ids used as
 * keys in AchievementCollection, map node environment images, and dragon stats per raid level.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constants {
	/// <summary>
	/// A quest id is the chapter times 100 plus the battle number, so battle 1-4 is 104.
	/// </summary>
	public const int STORY_BATTLE_1_1_QUEST_ID = 101;
	public const int STORY_BATTLE_1_2_QUEST_ID = 102;
	public const int STORY_BATTLE_1_3_QUEST_ID = 103;
	public const int STORY_BATTLE_1_4_QUEST_ID = 104;
	public const int STORY_BATTLE_1_5_QUEST_ID = 105;
	public const int STORY_BATTLE_1_6_QUEST_ID = 106;
	public const int STORY_BATTLE_1_7_QUEST_ID = 107;
	public const int STORY_BATTLE_2_1_QUEST_ID = 201;
	public const int STORY_BATTLE_2_2_QUEST_ID = 202;
	public const int STORY_BATTLE_2_3_QUEST_ID = 203;
	public const int STORY_BATTLE_2_4_QUEST_ID = 204;

	/// <summary>
	/// Achievement ids run from 1 to 13 in story order, with the PvP achievement at 4.
	/// </summary>
	public const int TUTORIAL_CLEAR_STORY_1_1_ACHIEVEMENT_ID = 1;
	public const int TUTORIAL_CLEAR_STORY_1_2_ACHIEVEMENT_ID = 2;
	public const int TUTORIAL_CLEAR_2_QUESTS_ACHIEVEMENT_ID = 3;
	public const int TUTORIAL_CLEAR_1_PVP_ACHIEVEMENT_ID = 4;
	public const int TUTORIAL_CLEAR_STORY_1_3_ACHIEVEMENT_ID = 5;
	public const int STORY_BATTLE_1_4_ACHIEVEMENT_ID = 6;
	public const int STORY_BATTLE_1_5_ACHIEVEMENT_ID = 7;
	public const int STORY_BATTLE_1_6_ACHIEVEMENT_ID = 8;
	public const int STORY_BATTLE_1_7_ACHIEVEMENT_ID = 9;
	public const int STORY_BATTLE_2_1_ACHIEVEMENT_ID = 10;
	public const int STORY_BATTLE_2_2_ACHIEVEMENT_ID = 11;
	public const int STORY_BATTLE_2_3_ACHIEVEMENT_ID = 12;
	public const int STORY_BATTLE_2_4_ACHIEVEMENT_ID = 13;

	public const int FATIGUE_WITH_PENALTY = 80;

	/// <summary>
	/// Only the listed node ids have an image. Reading any other id with the indexer throws.
	/// </summary>
	public static readonly Dictionary<int, string> MAPNODE_ID_TO_ENVIRONMENT_IMAGE = new Dictionary<int, string> {
		{ 1, "env_forest_road" }, { 3, "env_bandit_camp" }, { 4, "env_goblin_den" }, { 6, "env_haunted_keep" },
		{ 7, "env_crystal_mines" }, { 9, "env_desert_gate" }, { 19, "env_sand_temple" }, { 20, "env_sun_palace" }
	};

	/// <summary>
	/// Maps raid levels 1 to 5 to CharacterStatsCollection ids 901 to 905.
	/// </summary>
	public static readonly Dictionary<int, int> RAID_LEVEL_TO_DRAGON_STATS_ID = new Dictionary<int, int> {
		{ 1, 901 }, { 2, 902 }, { 3, 903 }, { 4, 904 }, { 5, 905 }
	};
}
