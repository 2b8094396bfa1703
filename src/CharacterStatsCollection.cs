/*
 * A static table of base HP keyed by stats id. Raid levels 1 to 5 reach ids 901 to 905 through
 * Constants.RAID_LEVEL_TO_DRAGON_STATS_ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterStatsConfig {
	public int baseHp;
}

public class CharacterStatsCollection {
	/// <summary>
	/// Example: raid level 3 maps to id 903, which has a base HP of 50,000.
	/// </summary>
	public static Dictionary<int, CharacterStatsConfig> characterStatsConfigs = new Dictionary<int, CharacterStatsConfig> {
		{ 901, new CharacterStatsConfig { baseHp = 10000 } },
		{ 902, new CharacterStatsConfig { baseHp = 25000 } },
		{ 903, new CharacterStatsConfig { baseHp = 50000 } },
		{ 904, new CharacterStatsConfig { baseHp = 100000 } },
		{ 905, new CharacterStatsConfig { baseHp = 200000 } }
	};
}
