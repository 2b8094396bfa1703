/*
 * A world map node button. Init looks up its config by mapNodeID, after which UpdateLocale sets
 * its name and a click stores the config in GameState and opens the quest panel. Init must run
 * before either, because both read worldMapNodeConfig.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewMapNode : MonoBehaviour {
	public int mapNodeID;
	public Text nameText;
	public GameObject battleIndicator;

	private WorldMapNodeConfig worldMapNodeConfig;

	public void Init(){
		worldMapNodeConfig = WorldMapNodeCollection.worldMapNodeConfigs [mapNodeID];
	}

	public void UpdateLocale(){
		nameText.text = LanguageLocalize.Get (worldMapNodeConfig.name);
	}

	// The node's own battle mark stays until its normal combat is won with three stars.
	public void SetupBattleIndicator(){
		PlayerWorldmapNodeCollection nodeDetails;
		// A node with no saved details also shows the mark. For example, two normal stars keep it
		// on.
		battleIndicator.SetActive (!GameState.me.playerWorldMapNodeDetails.TryGetValue (mapNodeID, out nodeDetails) || nodeDetails.starsAchievedNormal < 3);
	}

	public void OnNodeButtonClick(){
		GameState.currentWorldMapNodeConfig = worldMapNodeConfig;
		TavernMenuManager.Instance.newWorldMapMenu.questInformationPanel.show ();
	}
}
