/*
 * Loads a texture from Resources by name into a RawImage, with an optional process-wide cache.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AssetBundleLoader {
	private static Dictionary<string, Texture> cachedTextures = new Dictionary<string, Texture>();

	/// <summary>
	/// A cached texture is reused even when isCached is false. A miss with isCached false is not
	/// stored, so the next call loads it again.
	/// </summary>
	public static void LoadTexture(string textureName, RawImage rawImage, bool isCached){
		Texture texture;
		if (!cachedTextures.TryGetValue (textureName, out texture)) {
			texture = Resources.Load<Texture> (textureName);
			if (isCached) {
				cachedTextures [textureName] = texture;
			}
		}
		rawImage.texture = texture;
	}
}
