/*
 * Player records read from SimpleJSON nodes: characters with their equipment and skills, and
 * equipment and skill records that name their owning character by id.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class PlayerCharacterData {
	public long id;
	public int characterType;
	public int level;
	public string name;
	public List<PlayerEquipData> equipments = new List<PlayerEquipData>();
	public List<PlayerSkillData> skills = new List<PlayerSkillData>();

	// A player's own character joins GameState.me.playerCharacterIds.
	public PlayerCharacterData(JSONNode data, bool isPlayerCharacter){
		id = data ["id"].AsLong;
		characterType = data ["characterType"].AsInt;
		level = data ["level"].AsInt;
		name = data ["name"];
		// GameState.me must be set before a player character is built, or this line throws.
		if (isPlayerCharacter) {
			GameState.me.playerCharacterIds.Add (id);
		}
	}

	public void EquipEquipment(PlayerEquipData playerEquipData){
		// Appends without checking for duplicates or the record's playerCharacterId.
		equipments.Add (playerEquipData);
	}

	public void EquipSkill(PlayerSkillData playerSkillData){
		skills.Add (playerSkillData);
	}
}

public class PlayerEquipData {
	public long id;
	public long playerCharacterId;

	/// <summary>
	/// playerCharacterId names the owning character, but nothing here attaches the record to that
	/// character; EquipEquipment does that.
	/// </summary>
	public PlayerEquipData(JSONNode data){
		id = data ["id"].AsLong;
		playerCharacterId = data ["playerCharacterId"].AsLong;
	}
}

public class PlayerSkillData {
	public long id;
	public long playerCharacterId;

	/// <summary>
	/// Skill records mirror equipment records and are attached through EquipSkill.
	/// </summary>
	public PlayerSkillData(JSONNode data){
		id = data ["id"].AsLong;
		playerCharacterId = data ["playerCharacterId"].AsLong;
	}
}
