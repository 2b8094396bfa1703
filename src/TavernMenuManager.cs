/*
 * Awake publishes this menu hub as the static Instance, and Start, which Unity runs after every
 * Awake, hands it to the world map, raid and fatigue-confirm menus.
 */
using UnityEngine;

public class TavernMenuManager : MenuManager {
	public static TavernMenuManager Instance;

	public TavernUi tavernUi;
	public NewWorldMapMenu newWorldMapMenu;
	public RaidMenu raidMenu;
	public ConfirmFatigueMenu confirmFatigueMenu;
	public Blocker blocker;
	public MessageDialogueInstance messageDialogue;

	void Awake(){
		Instance = this;
	}

	void Start(){
		newWorldMapMenu.Init (this);
		raidMenu.Init (this);
		confirmFatigueMenu.Init (this);
	}
}
