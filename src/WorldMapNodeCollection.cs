/*
 * Holds the fixed world map nodes by id, each with a name and its stage ids, in a static table
 * built once on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMapNodeConfig {
	public int id;
	public string name;
	// One stage per WorldmapNodeDifficultyEnum value, in its order.
	public int[] stageIds;

	/// <summary>
	/// Stage ids arrive as trailing arguments, so (3, "Bandit Camp", 3001, 3002, 3003) gives Normal
	/// 3001, Hard 3002 and Expert 3003.
	/// </summary>
	public WorldMapNodeConfig(int id, string name, params int[] stageIds){
		this.id = id;
		this.name = name;
		this.stageIds = stageIds;
	}
}

public class WorldMapNodeCollection {
	/// <summary>
	/// Keys repeat each config's id and skip numbers, so look nodes up by key; a duplicate key
	/// would throw while the table is built.
	/// </summary>
	public static Dictionary<int, WorldMapNodeConfig> worldMapNodeConfigs = new Dictionary<int, WorldMapNodeConfig> {
		{ 1, new WorldMapNodeConfig (1, "Forest Road", 1001, 1002, 1003) },
		{ 3, new WorldMapNodeConfig (3, "Bandit Camp", 3001, 3002, 3003) },
		{ 4, new WorldMapNodeConfig (4, "Goblin Den", 4001, 4002, 4003) },
		{ 6, new WorldMapNodeConfig (6, "Haunted Keep", 6001, 6002, 6003) },
		{ 7, new WorldMapNodeConfig (7, "Crystal Mines", 7001, 7002, 7003) },
		{ 9, new WorldMapNodeConfig (9, "Desert Gate", 9001, 9002, 9003) },
		{ 19, new WorldMapNodeConfig (19, "Sand Temple", 19001, 19002, 19003) },
		{ 20, new WorldMapNodeConfig (20, "Sun Palace", 20001, 20002, 20003) }
	};
}
