/*
 * A base for menus that show and hide by setting their own object active or inactive. Subclasses
 * can override Init, UpdateLocale and ShowMenu.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	protected MenuManager menuManager;

	public virtual void Init(MenuManager menuManager){
		// Stored in a protected field so that subclasses can reach the manager.
		this.menuManager = menuManager;
	}

	public virtual void UpdateLocale(){
	}

	public virtual void ShowMenu(){
		gameObject.SetActive (true);
	}

	public void CloseMenu(string hideAnimationName){
		gameObject.SetActive (false);
	}
}
