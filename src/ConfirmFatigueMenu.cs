/*
 * A confirmation menu that remembers, between ShowMenu and the player's answer, what to run on
 * accept and whether cancelling reopens the tavern UI.
 */
using UnityEngine;

public class ConfirmFatigueMenu : Menu {
	public delegate void OnAccept();

	private OnAccept onAccept;
	private bool showTavernUiOnCancel;

	public void ShowMenu(OnAccept onAccept, bool showTavernUiOnCancel){
		this.onAccept = onAccept;
		this.showTavernUiOnCancel = showTavernUiOnCancel;
		base.ShowMenu ();
	}

	public void OnAcceptButtonClick(){
		// The menu closes before the callback runs, so a callback that reopens this menu is not
		// hidden again afterwards.
		CloseMenu ("MenuHide");
		onAccept ();
	}

	public void OnCancelButtonClick(){
		CloseMenu ("MenuHide");
		if (showTavernUiOnCancel) {
			TavernMenuManager.Instance.tavernUi.gameObject.SetActive (true);
		}
	}
}
