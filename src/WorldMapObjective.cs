/*
 * An objective is a name with a list of requirements, each counting progress toward a target and
 * optionally marked as a prerequisite.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMapObjectiveRequirement {
	public string description;
	public int progress;
	public int target;
	public bool isPrerequisite;

	public WorldMapObjectiveRequirement(string description, int progress, int target, bool isPrerequisite){
		this.description = description;
		this.progress = progress;
		this.target = target;
		this.isPrerequisite = isPrerequisite;
	}
}

public class WorldMapObjective {
	public string name;
	public List<WorldMapObjectiveRequirement> worldMapObjectiveRequirements = new List<WorldMapObjectiveRequirement>();

	/// <summary>
	/// Only prerequisites count, and progress at or above target meets one: 3 of 3 or 5 of 3 pass,
	/// 2 of 3 fails; an empty list returns true.
	/// </summary>
	public bool HasCompletedPrerequisites(){
		foreach (WorldMapObjectiveRequirement requirement in worldMapObjectiveRequirements) {
			if (requirement.isPrerequisite && requirement.progress < requirement.target) {
				return false;
			}
		}
		return true;
	}
}
