/*
 * On start the scene registers itself as the current scene and, in one coroutine, caches the first
 * character's equipment prefabs, then sets up the snapshot character and takes its selfie.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TavernScene : MonoBehaviour {
	public SnapShotCharacter snapShotCharacter;
	public Camera snapShotCamera;

	/// <summary>
	/// Kept across scenes by equipment id; an id already present is skipped, so each prefab loads
	/// once.
	/// </summary>
	public static Dictionary<long, GameObject> equipmentAssets = new Dictionary<long, GameObject>();

	// The player's first character's selfie is taken as the scene starts.
	void Start(){
		GameState.currentScene = this;
		StartCoroutine (takeSelfie (GameState.me.playerCharacterIds [0]));
	}

	IEnumerator takeSelfie(long playerCharacterId){
		// The selfie waits until every equipment load has finished before the character is dressed
		// and shot.
		yield return StartCoroutine (initCharacterAssetBundledEquipments (playerCharacterId));
		snapShotCharacter.playerCharacterId = playerCharacterId;
		snapShotCharacter.characterOutfitHelper.Init ();
		ProfileSnapShot.getCharacterSelfieShot (snapShotCharacter, snapShotCamera);
	}

	public IEnumerator initCharacterAssetBundledEquipments(long playerCharacterId){
		foreach (PlayerEquipData equip in GameState.characters [playerCharacterId].equipments) {
			if (!equipmentAssets.ContainsKey (equip.id)) {
				equipmentAssets [equip.id] = Resources.Load<GameObject> ("equipments/" + equip.id);
				// Waits a frame only after a new load; ids already cached add no wait.
				yield return null;
			}
		}
	}
}
