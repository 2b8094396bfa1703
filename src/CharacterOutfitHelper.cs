/*
 * Gathers the equipment models for the character named by the SnapShotCharacter on the same
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterOutfitHelper : MonoBehaviour {
	public List<GameObject> equipmentModels = new List<GameObject>();

	// Dresses the snapshot character in its equipments' loaded models.
	public void Init(){
		// Cleared first so that repeated calls do not pile up models. An id missing from
		// GameState.characters or TavernScene.equipmentAssets throws.
		equipmentModels.Clear ();
		long playerCharacterId = GetComponent<SnapShotCharacter> ().playerCharacterId;
		foreach (PlayerEquipData equip in GameState.characters [playerCharacterId].equipments) {
			equipmentModels.Add (TavernScene.equipmentAssets [equip.id]);
		}
	}
}
