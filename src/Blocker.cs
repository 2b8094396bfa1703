/*
 * Shows or hides the blocker's own object to match isBlocking.
 */
using UnityEngine;

public class Blocker : MonoBehaviour {
	public void HideAll(bool isBlocking){
		gameObject.SetActive (isBlocking);
	}
}
