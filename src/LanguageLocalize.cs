/*
 * An English-only lookup that returns the text for a key, or the key itself when there is no
 * entry, so a missing entry shows as its raw key instead of failing.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageLocalize {
	/// <summary>
	/// Keys come in three forms: WORLDMAP_ labels, "&lt;quest name&gt; DESC", and "&lt;name&gt;
	/// WORLDMAP DESC". Only eight of the eleven quest names have a WORLDMAP DESC entry, the same
	/// eight that have an environment image in Constants.
	/// </summary>
	private static Dictionary<string, string> english = new Dictionary<string, string> {
		{ "WORLDMAP_NORMAL", "Normal" },
		{ "WORLDMAP_HARD", "Hard" },
		{ "WORLDMAP_EXPERT", "Expert" },
		{ "WORLDMAP_BATTLE", "Battle" },
		{ "Forest Road DESC", "Wolves prowl the road out of town." },
		{ "Bandit Camp DESC", "Drive the bandits from their camp." },
		{ "Old Bridge DESC", "Trolls hold the old bridge." },
		{ "Crystal Mines DESC", "Something stirs in the mines." },
		{ "Floating Flagon DESC", "A brawl breaks out aboard the flying tavern." },
		{ "Goblin Den DESC", "Rescue the miners from the goblins." },
		{ "Haunted Keep DESC", "Lay the keep's ghosts to rest." },
		{ "Desert Gate DESC", "Force the gate to the desert." },
		{ "Sand Temple DESC", "The temple guards will not yield." },
		{ "Oasis Ambush DESC", "Raiders wait at the oasis." },
		{ "Sun Palace DESC", "Face the sultan's champions." },
		{ "Forest Road WORLDMAP DESC", "A quiet road where wolves hunt." },
		{ "Bandit Camp WORLDMAP DESC", "Bandits rebuild their camp each night." },
		{ "Goblin Den WORLDMAP DESC", "Goblins guard their stolen ore." },
		{ "Haunted Keep WORLDMAP DESC", "Restless dead walk the halls." },
		{ "Crystal Mines WORLDMAP DESC", "Crystal golems roam the tunnels." },
		{ "Desert Gate WORLDMAP DESC", "Mercenaries hold the gate." },
		{ "Sand Temple WORLDMAP DESC", "Sand spirits haunt the temple." },
		{ "Sun Palace WORLDMAP DESC", "The palace guard trains here." }
	};

	public static string Get(string key){
		// Lookups are case-sensitive, and a null key makes ContainsKey throw.
		return english.ContainsKey (key) ? english [key] : key;
	}
}
