/*
 * Marks which player character a selfie is taken of, together with the helper that dresses it.
 */
using UnityEngine;

public class SnapShotCharacter : MonoBehaviour {
	public long playerCharacterId;
	public CharacterOutfitHelper characterOutfitHelper;
}
