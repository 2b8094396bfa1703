/*
 * A fixed list of raid event rewards, each with a name and an amount that EventItemPanel displays.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventItemConfig {
	public string name;
	public int amount;
}

public class EventItemCollection {
	public static List<EventItemConfig> eventItemConfigs = new List<EventItemConfig> {
		new EventItemConfig { name = "Dragon Scale", amount = 5 },
		new EventItemConfig { name = "Gold", amount = 1000 },
		new EventItemConfig { name = "Gems", amount = 50 }
	};
}
