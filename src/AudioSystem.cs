/*
 * A singleton sound player: Awake stores the instance, and PlaySFX loads a clip from Resources by
 * name and plays it on sfxSource.
 */
using UnityEngine;

public class AudioSystem : MonoBehaviour {
	public static AudioSystem Instance;

	public AudioSource sfxSource;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Awake must have set Instance first. One-shot sounds overlap, while the other path replaces
	/// the source's clip.
	/// </summary>
	public static void PlaySFX(string sfxName, bool isOneShot = true){
		AudioClip clip = Resources.Load<AudioClip> (sfxName);
		if (isOneShot) {
			Instance.sfxSource.PlayOneShot (clip);
		} else {
			Instance.sfxSource.clip = clip;
			Instance.sfxSource.Play ();
		}
	}
}
