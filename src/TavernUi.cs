/*
 * Holds the notification object shown on the tavern's world button.
 */
using UnityEngine;

public class TavernUi : MonoBehaviour {
	public GameObject worldButtonNotification;
}
