/*
 * Renders the snapshot camera, then builds a 256-pixel square sprite with a centred pivot, named
 * after the character's id, and caches it statically by that id, replacing any earlier shot.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProfileSnapShot {
	public static Dictionary<long, Sprite> rectangleProfileImgs = new Dictionary<long, Sprite>();

	public static void getCharacterSelfieShot(SnapShotCharacter snapShotCharacter, Camera snapShotCamera){
		snapShotCamera.Render ();
		Texture2D selfie = new Texture2D (256, 256) { name = "selfie " + snapShotCharacter.playerCharacterId };
		rectangleProfileImgs [snapShotCharacter.playerCharacterId] = Sprite.Create (selfie, new Rect (0, 0, 256, 256), new Vector2 (0.5f, 0.5f));
	}
}
