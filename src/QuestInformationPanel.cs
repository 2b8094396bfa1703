/*
 * Shows the information panel for a world map node or a story quest: it fills in the title, the
 * description and the environment preview, and it sends the embark buttons into combat. show()
 * picks either the story combat panel or the world map combat panel. Only the world map path sets
 * up the three difficulty buttons, using the player's star records for the current node. Both
 * embark handlers play the same sound and then run a fatigue check. That check either starts
 * combat at once or hands the start to the fatigue confirmation menu as its accept callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class QuestInformationPanel : MonoBehaviour
{
	[SerializeField]
	private Text titleText;

	[SerializeField]
	private WorldmapNodeDifficulty normalButton;
	[SerializeField]
	private WorldmapNodeDifficulty hardButton;
	[SerializeField]
	private WorldmapNodeDifficulty expertButton;

	[SerializeField]
	private RawImage environmentPreviewImage;

	[SerializeField]
	private GameObject worldmapCombatPanel;
	[SerializeField]
	private GameObject storyCombatPanel;
	[SerializeField]
	private Text storyDescriptionText;

	[SerializeField]
	private Text nodeDescriptionText;

	public void hide()
	{
		gameObject.SetActive( false );
	}

	/// <summary>
	/// With no title given, the title is the current node's localized name. A non-empty title is
	/// localized as a key, sends the call down the story path below, and lets mapNodeID choose the
	/// preview image.
	/// </summary>
	public void show( string titleName = "", int mapNodeID = 0)
	{
		if ( titleName.Length == 0 )
		{
			TitleText = LanguageLocalize.Get( GameState.currentWorldMapNodeConfig.name );
		}
		else
		{
			TitleText = LanguageLocalize.Get( titleName );
		}
		// Both combat panels are turned off first, so that exactly one of them is turned back on
		// by the branch below.
		gameObject.SetActive( true );
		storyCombatPanel.SetActive( false );
		worldmapCombatPanel.SetActive( false );
		// && binds tighter than ||, so this is true when the current node is the menu's objective
		// node with a non-zero objective quest, or whenever a title was passed.
		if ((GameState.currentWorldMapNodeConfig!=null && 
			GameState.currentWorldMapNodeConfig.id == TavernMenuManager.Instance.newWorldMapMenu.objectiveMapNodeId 
			&& TavernMenuManager.Instance.newWorldMapMenu.objectiveQuestId != 0 || titleName.Length > 0))
		{
			
			storyDescriptionText.text = LanguageLocalize.Get(AreaCollection.questConfigs[TavernMenuManager.Instance.newWorldMapMenu.objectiveQuestId].name + " DESC" );
			if (GameState.currentWorldMapNodeConfig==null || titleName.Length > 0)
			{
				AssetBundleLoader.LoadTexture( Constants.MAPNODE_ID_TO_ENVIRONMENT_IMAGE[mapNodeID], environmentPreviewImage, true );
			}
			else
			{
				AssetBundleLoader.LoadTexture( Constants.MAPNODE_ID_TO_ENVIRONMENT_IMAGE[GameState.currentWorldMapNodeConfig.id], environmentPreviewImage, true );
			}
			storyCombatPanel.SetActive( true );
		}
		else
		{
			nodeDescriptionText.text = LanguageLocalize.Get(GameState.currentWorldMapNodeConfig.name + " WORLDMAP DESC" );
			if (GameState.currentWorldMapNodeConfig == null || titleName.Length > 0)
			{
				AssetBundleLoader.LoadTexture( Constants.MAPNODE_ID_TO_ENVIRONMENT_IMAGE[mapNodeID], environmentPreviewImage, true );
			}
			else
			{
				AssetBundleLoader.LoadTexture( Constants.MAPNODE_ID_TO_ENVIRONMENT_IMAGE[GameState.currentWorldMapNodeConfig.id], environmentPreviewImage, true );
			}
			// Difficulty buttons exist only on the world map path; the story path offers no
			// difficulty choice.
			configureDifficultyButtons();

			normalButton.onPress();

			worldmapCombatPanel.SetActive( true );
		}
	}

	public string TitleText {

		get {
			return titleText.text;
		}
		set {
			titleText.text = value;
		}
	}

	public void OnEmbarkButtonClick()
	{
		AudioSystem.PlaySFX( "ui/sfx_embarkquest" );
		DoFatigueCheck();
	}

	public void OnStoryButtonClick()
	{
		AudioSystem.PlaySFX( "ui/sfx_embarkquest" );
		DoFatigueCheckStory();
	}

	/// <summary>
	/// Both fatigue checks work the same way. At or above FATIGUE_WITH_PENALTY, they show the
	/// confirmation menu with the combat start as its accept callback and hide the tavern UI. Below
	/// it, combat starts at once.
	/// </summary>
	private void DoFatigueCheck()
	{
		if( GameState.me.Fatigue >= Constants.FATIGUE_WITH_PENALTY ){
			TavernMenuManager.Instance.confirmFatigueMenu.ShowMenu(new ConfirmFatigueMenu.OnAccept( DoWorldmapCombatButtonClick ), true );
            TavernMenuManager.Instance.tavernUi.gameObject.SetActive( false );
		}else{
			DoWorldmapCombatButtonClick();
		}
	}
	private void DoFatigueCheckStory()
	{
		if( GameState.me.Fatigue >= Constants.FATIGUE_WITH_PENALTY ){
			TavernMenuManager.Instance.confirmFatigueMenu.ShowMenu(new ConfirmFatigueMenu.OnAccept( DoStoryCombatButtonClick ), true );
			TavernMenuManager.Instance.tavernUi.gameObject.SetActive( false );
		}else{
			DoStoryCombatButtonClick();
		}
	}
	private void DoWorldmapCombatButtonClick()
	{
        GameState.StartWorldMapCombat();
	}

	private void DoStoryCombatButtonClick()
	{
		// Story combat always begins at the first stage of the objective quest.
		GameState.StartCombat( AreaCollection.questConfigs[ TavernMenuManager.Instance.newWorldMapMenu.objectiveQuestId].stageIds[0] );
	}

	/// <summary>
	/// Leaves normal and any unlocked higher difficulty unselected; a difficulty unlocks only when
	/// the one below it has exactly 3 stars on the current node.
	/// </summary>
	public void setAllDifficultyButtonsNotSelected()
	{
		setAllDifficultyButtonsLocked();
		normalButton.setNotSelected();
		if ( GameState.me.playerWorldMapNodeDetails.ContainsKey( GameState.currentWorldMapNodeConfig.id ) && GameState.me.playerWorldMapNodeDetails[GameState.currentWorldMapNodeConfig.id].starsAchievedNormal == 3 )
		{	
			hardButton.setNotSelected();
		}

		if ( GameState.me.playerWorldMapNodeDetails.ContainsKey( GameState.currentWorldMapNodeConfig.id ) && GameState.me.playerWorldMapNodeDetails[GameState.currentWorldMapNodeConfig.id].starsAchievedHard == 3 )
		{	
			expertButton.setNotSelected();
		}
	}

	public void setAllDifficultyButtonsLocked()
	{
		normalButton.setLocked();
		hardButton.setLocked();
		expertButton.setLocked();
	}

	/// <summary>
	/// Locks all three buttons, selects normal, then unlocks each next tier from the star records.
	/// For example, starsAchievedNormal 3 and starsAchievedHard 2 mark normal as three-starred and
	/// unlock hard, while expert stays locked. A node missing from playerWorldMapNodeDetails leaves
	/// only normal available.
	/// </summary>
	public void configureDifficultyButtons()
	{
		setAllDifficultyButtonsLocked();

		normalButton.setSelected();

		normalButton.hasThreeStarAchieved( false );
		hardButton.hasThreeStarAchieved( false );
		expertButton.hasThreeStarAchieved( false );

		if ( GameState.me.playerWorldMapNodeDetails.ContainsKey( GameState.currentWorldMapNodeConfig.id ) && GameState.me.playerWorldMapNodeDetails[GameState.currentWorldMapNodeConfig.id].starsAchievedNormal == 3 )
		{
			normalButton.hasThreeStarAchieved( true );
			hardButton.setNotSelected();
		}

		if ( GameState.me.playerWorldMapNodeDetails.ContainsKey( GameState.currentWorldMapNodeConfig.id ) && GameState.me.playerWorldMapNodeDetails[GameState.currentWorldMapNodeConfig.id].starsAchievedHard == 3 )
		{
			hardButton.hasThreeStarAchieved( true );
			expertButton.setNotSelected();
		}

		if ( GameState.me.playerWorldMapNodeDetails.ContainsKey( GameState.currentWorldMapNodeConfig.id ) && GameState.me.playerWorldMapNodeDetails[GameState.currentWorldMapNodeConfig.id].starsAchievedExpert == 3 )
		{
			expertButton.hasThreeStarAchieved( true );
		}
	}

}
