/*
 * Runs the raid menu. Init builds one event item panel per configured event item and enables the
 * embark button according to the event time. ShowMenu asks the server for raid teammates, and the
 * response handler stores teammate characters, equips and skills in GameState. A coroutine then
 * renders the teammate portraits one by one. Changing the level dropdown posts the chosen level
 * and refreshes the dragon texts from the reply. Each server call shows the blocker first, and the
 * blocker is deactivated once the work is done.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UniRx;

public class RaidMenu : Menu 
{
	public Text timerText;

	public ItemPanel eventResourcePanel;
	public EventItemPanel eventItemPanelPrefab;
	public Transform eventItemPanelContainer;
	private List<EventItemPanel> eventItemPanels;
	public StockItemInfo eventItemInfo;

    public Text dragonNameText;
    public Text raidHpLeftText;
    public RaidCharacterPortrait mainCharacterPortrait;

    public List<RaidCharacterPortrait> otherCharacterPortraits;
    /// <summary>
    /// Handed by reference to playerRaidData, so any ids added here also appear there.
    /// </summary>
    private List<long> teammatesCharacterIds;

    public Button raidEmbarkButton;

    public GameObject dropDownButtonObject;

    public Dropdown raidLevelDifficultyDropDown;

    public Text levelLabelText;
    public override void Init(MenuManager menuManager)
    {
			// The prefab object itself serves as the first panel. Panels for later configs are
			// cloned from it, parented to the container and reset to unit scale, zero position and
			// identity rotation.
			eventItemPanels = new List<EventItemPanel>{ eventItemPanelPrefab };

			// Embarking is allowed only while the event end time is positive.
			if (GameState.eventEndTime > 0)
        {
            TavernMenuManager.Instance.raidMenu.raidEmbarkButton.interactable = true;
        }
        else
        {
            TavernMenuManager.Instance.raidMenu.raidEmbarkButton.interactable = false;
        }

        for (int i = 0; i < EventItemCollection.eventItemConfigs.Count; i ++)
        {
            EventItemConfig eventItemConfig = EventItemCollection.eventItemConfigs[i];

			EventItemPanel rewardPanel;

			if (i < eventItemPanels.Count)
			{
				rewardPanel = eventItemPanels[i];
			}
			else
			{
				rewardPanel = Instantiate( eventItemPanelPrefab );
                eventItemPanels.Add(rewardPanel);
                rewardPanel.transform.SetParent(eventItemPanelContainer);
                rewardPanel.transform.localScale = Vector3.one;
                rewardPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
                rewardPanel.GetComponent<RectTransform>().localRotation = Quaternion.identity;
			}

			rewardPanel.Init( eventItemConfig );
		}

		eventItemInfo.gameObject.SetActive( false );

		
		eventResourcePanel.SetItem( 18 );
		eventResourcePanel.UpdateAmountDisplay();

        base.Init(menuManager);
    }

    public override void ShowMenu()
    {
        base.ShowMenu();
        // A fresh list on each opening drops the teammate ids from any earlier response.
        teammatesCharacterIds = new List<long>();

        WWWForm playerRaidForm = new WWWForm();
        playerRaidForm.AddField("player_token", GameState.me.GameAccessToken);
        playerRaidForm.AddField("guild_id", GameState.me.guildMember.guildId);

		TavernMenuManager.Instance.blocker.HideAll(true);
        // The delegate is declared as null first so that its body can pass itself as the retry
        // callback to both CreatePost and ErrorResponse.
        MessageDialogueInstance.CallBack callServerWithRetryFunc = null;
        callServerWithRetryFunc = delegate {
            NetworkManager.CreatePost("playerCombats/getPlayerRaidTeammateData", playerRaidForm, null, true, callServerWithRetryFunc).Subscribe(x=>
            {
                        getPlayerRaidTeammateDataRes(x);
            },
            ex=> NetworkManager.ErrorResponse(ex, "Error start combat", true, callServerWithRetryFunc));
        };
        callServerWithRetryFunc();

    }

    /// <summary>
    /// Draws random indexes into playerCharacterIds until it finds a character whose characterType
    /// is not 1. Callers must make sure such a character exists, or the loop never ends.
    /// </summary>
    public long randomTeammateExceptMainCharacter()
    {
        long teammateCharacterId;
        do
        {
            int teammateIndex = Random.Range(0, GameState.me.playerCharacterIds.Count);
            teammateCharacterId = GameState.me.playerCharacterIds[teammateIndex];
        }
        while (GameState.characters[teammateCharacterId].characterType == 1);

        return teammateCharacterId;
    }

    /// <summary>
    /// A null response reports an error and returns without touching the raid data.
    /// </summary>
    public void getPlayerRaidTeammateDataRes(string res)
    {
        if (res == null)
        {
            NetworkManager.ErrorResponse("ERROR GETTING TEAMMATES", true);
            return;
        }
        
        JSONNode jSONNode = NetworkManager.DeserializeJson(res);
		Debug.Log(jSONNode);
        JSONArray teammatesIds = jSONNode["raidPartyInfo"]["playerDataID"] as JSONArray;
        JSONNode playerCharacterDatas = jSONNode["raidPartyInfo"]["playerCharacterDatas"];
        
        
        //LOAD RAID REUSLTS
        if (jSONNode["RandomRaidData"]["raid_level"] != null)
        {
            // Reached only when the reply carries a raid_level; otherwise the level and HP already
            // in playerRaidData are shown.
            GameState.me.playerRaidData.raidLevel = jSONNode["RandomRaidData"]["raid_level"].AsInt;
            GameState.me.playerRaidData.raidHpPercentLeft = jSONNode["RandomRaidData"]["raid_hp_percent_left"].AsFloat;
			Debug.Log("raidLevel "+ GameState.me.playerRaidData.raidLevel);
			Debug.Log("raidHpPercentLeft " + GameState.me.playerRaidData.raidHpPercentLeft);
        }

        dragonNameText.text = string.Format("Dragon (Level {0})", GameUtil.FormatInteger( GameState.me.playerRaidData.raidLevel));
        // Remaining HP is the HP fraction times the level's dragon base HP, rounded down: a
        // fraction of 0.25 against a base HP of 1000 gives 250 of 1000.
        raidHpLeftText.text = string.Format ("HP Remaining: {0}/{1}", GameUtil.FormatInteger(Mathf.FloorToInt( GameState.me.playerRaidData.raidHpPercentLeft * CharacterStatsCollection.characterStatsConfigs[ Constants.RAID_LEVEL_TO_DRAGON_STATS_ID[GameState.me.playerRaidData.raidLevel] ].baseHp)), GameUtil.FormatInteger(CharacterStatsCollection.characterStatsConfigs[ Constants.RAID_LEVEL_TO_DRAGON_STATS_ID[GameState.me.playerRaidData.raidLevel] ].baseHp));

        // The main portrait always shows the player's own first character.
        mainCharacterPortrait.SetCharacterData(GameState.characters[GameState.me.playerCharacterIds[0]]);
		Debug.Log(playerCharacterDatas);
        List<long> teammatesIDList = new List<long>();
		Debug.Log(teammatesIds.Count);
        // Each teammate adds at most one character id: the first characterType 1 entry in its
        // data, or a random character of the player's own when it sent none.
        for (int i = 0; i < teammatesIds.Count; i++)
        {
            teammatesIDList.Add(teammatesIds[i].AsLong);
            
            JSONArray playerCharacters = playerCharacterDatas[teammatesIds[i]]["playerCharacters"] as JSONArray;
			Debug.Log(teammatesIds[i]);
			Debug.Log(playerCharacters);
            // A teammate without character data gets a random character of the player's own,
            // excluding characterType 1, and none when the player owns no other character.
            if(playerCharacters == null)
            {
                if(GameState.me.playerCharacterIds.Exists(id => GameState.characters[id].characterType != 1))
                {
                    teammatesCharacterIds.Add(randomTeammateExceptMainCharacter());
                }
            }
            else
            {

                foreach(JSONNode playerCharacterData in playerCharacters)
                {
                    PlayerCharacterData playerCharacter = new PlayerCharacterData(playerCharacterData, false);

                    // Only the first character of type 1 is taken, and it replaces any cached
                    // entry with the same id.
                    if(playerCharacter.characterType == 1)
                    {
                        if(!GameState.characters.ContainsKey(playerCharacter.id))
                        {
                            GameState.characters.Add(playerCharacter.id, playerCharacter);
                        }
                        else
                        {
                            GameState.characters[playerCharacter.id] = playerCharacter;
                        }
                        teammatesCharacterIds.Add(playerCharacter.id);
                        break;
                    }
                }


                JSONArray playerEquips = playerCharacterDatas[teammatesIds[i]]["playerEquips"] as JSONArray;
                // Equips and skills are cached and applied only for characters already in
                // GameState.characters; all others are skipped.
                foreach(JSONNode jSONNodePlayerEquips in playerEquips)
                {
                    PlayerEquipData playerEquipData = new PlayerEquipData(jSONNodePlayerEquips);
                    
                    if(!GameState.characters.ContainsKey(playerEquipData.playerCharacterId))
                    {
                        continue;
                    }
                    if(!GameState.equips.ContainsKey(playerEquipData.id))
                    {
                        GameState.equips.Add(playerEquipData.id, playerEquipData);
                    }
                    else
                    {
                        GameState.equips[playerEquipData.id] = playerEquipData;
                    }

                    GameState.characters[playerEquipData.playerCharacterId].EquipEquipment(playerEquipData);
                }

                JSONArray playerSkills = playerCharacterDatas[teammatesIds[i]]["playerSkills"] as JSONArray;
                foreach(JSONNode jsonNodePlayerSkills in playerSkills)
                {
                    PlayerSkillData playerSkillData = new PlayerSkillData(jsonNodePlayerSkills);
                    if(!GameState.characters.ContainsKey(playerSkillData.playerCharacterId))
                    {
                        continue;
                    }
                    if(!GameState.skills.ContainsKey(playerSkillData.id))
                    {
                        GameState.skills.Add(playerSkillData.id, playerSkillData);
                    }
                    else
                    {
                        GameState.skills[playerSkillData.id] = playerSkillData;
                    }
                    
                    GameState.characters[playerSkillData.playerCharacterId].EquipSkill(playerSkillData);
                }
            }
        }
        GameState.me.playerRaidData.setTeammatesCharactersIDs(teammatesCharacterIds);
        GameState.me.playerRaidData.setTeammatesIDList(teammatesIDList);

        // This playerCurrentRaidLevel sets the highest level offered in the dropdown, not the
        // current raidLevel.
        GameState.me.currentRaidLevel = jSONNode["playerCurrentRaidLevel"].AsInt;
		Debug.Log(GameState.me.currentRaidLevel);
        setRaidDifficultyLevelDropDown();

        StartCoroutine(initTeammateCharacter());
    }

    private void setRaidDifficultyLevelDropDown()
    {
        // The level dropdown appears only when the raid HP fraction is exactly 1, and it lists
        // Level 1 through currentRaidLevel.
        if(GameState.me.playerRaidData.raidHpPercentLeft != 1)
        {
            dropDownButtonObject.SetActive(false);
        }
        else
        {
            dropDownButtonObject.SetActive(true);
            var options = new List<Dropdown.OptionData>();
            for(int i = 1; i <= GameState.me.currentRaidLevel; i ++)
            {
                options.Add(new Dropdown.OptionData(string.Format("Level {0}", i)));
            }
            raidLevelDifficultyDropDown.ClearOptions();
            raidLevelDifficultyDropDown.options = options;
        }
        levelLabelText.text = string.Format("Level {0}", GameState.me.playerRaidData.raidLevel);

        if(GameState.me.playerRaidData.raidHpPercentLeft == 1)
        {
            // With a current level of 3, the options are Level 1 to Level 3, so index 2, the
            // highest level, is selected.
            raidLevelDifficultyDropDown.value = raidLevelDifficultyDropDown.options.Count - 1;
        }
    }

    /// <summary>
    /// Renders teammates one at a time, all through the same snapshot character. Each one waits for
    /// its equipment bundles, reinitialises the outfit and takes a selfie shot before the portrait
    /// at the same index is filled.
    /// </summary>
    IEnumerator initTeammateCharacter()
    {
        int teammateIter = 0;
        foreach (long teammateCharacterIdIter in GameState.me.playerRaidData.teammatesCharactersIDList)
        {            
            yield return StartCoroutine(GameState.currentScene.initCharacterAssetBundledEquipments(teammateCharacterIdIter));
            GameState.currentScene.snapShotCharacter.playerCharacterId = teammateCharacterIdIter;
            GameState.currentScene.snapShotCharacter.characterOutfitHelper.Init();
            ProfileSnapShot.getCharacterSelfieShot(GameState.currentScene.snapShotCharacter, GameState.currentScene.snapShotCamera);
            otherCharacterPortraits[teammateIter].SetCharacterData(GameState.characters[teammateCharacterIdIter]);
            teammateIter++;
        }

        // The blocker is cleared only after every teammate has been rendered.
        TavernMenuManager.Instance.blocker.gameObject.SetActive(false);
    }

	/// <summary>
	/// Adds the player's first character to the raid party before the fatigue check. DoFatigueCheck
	/// clears the blocker shown here only on the confirmation path.
	/// </summary>
	public void OnEmbarkButtonClick()
	{
		AudioSystem.PlaySFX( "ui/sfx_embarkquest" );

        // The player's first character is appended once to the same list that playerRaidData holds.
        if(!teammatesCharacterIds.Contains(GameState.me.playerCharacterIds[0]))
        {
            teammatesCharacterIds.Add(GameState.me.playerCharacterIds[0]);
        }
        TavernMenuManager.Instance.blocker.HideAll(true);
		DoFatigueCheck();
	}

	/// <summary>
	/// At or above the fatigue threshold, combat waits for the confirmation menu and the tavern UI
	/// and blocker are hidden; otherwise raid combat starts at once.
	/// </summary>
	private void DoFatigueCheck()
	{
		if( GameState.me.Fatigue >= Constants.FATIGUE_WITH_PENALTY ){
			TavernMenuManager.Instance.confirmFatigueMenu.ShowMenu(new ConfirmFatigueMenu.OnAccept( DoRaidCombatButtonClick ), true );
			TavernMenuManager.Instance.tavernUi.gameObject.SetActive( false );
			TavernMenuManager.Instance.blocker.gameObject.SetActive( false );
		}else{
			DoRaidCombatButtonClick();
		}
	}

	private void DoRaidCombatButtonClick()
	{
        GameState.StartRaidCombat();
	}

    public void OnLevelDropDownValueChanged()
    {
        Debug.Log(levelLabelText.text);
        // The level is the label's last space-separated word, so "Level 4" gives 4; a non-numeric
        // word makes int.Parse throw.
        string[] splitString = levelLabelText.text.Split(' ');
        int chosenLevel = int.Parse(splitString[splitString.Length - 1]);
        Debug.Log(chosenLevel);
        WWWForm playerChangeRaidLevelForm = new WWWForm();
        playerChangeRaidLevelForm.AddField("player_token", GameState.me.GameAccessToken);
        playerChangeRaidLevelForm.AddField("chosenLevel", chosenLevel);

        TavernMenuManager.Instance.blocker.HideAll(true);
        MessageDialogueInstance.CallBack callServerWithRetryFunc = null;
        callServerWithRetryFunc = delegate {
            NetworkManager.CreatePost("playerCombats/setRaidLevel", playerChangeRaidLevelForm, null, true, callServerWithRetryFunc).Subscribe(x=>
            {
                changeRaidLevelComplete(x);
            },
            ex=> NetworkManager.ErrorResponse(ex, "Error start combat", true, callServerWithRetryFunc));
        };
        callServerWithRetryFunc();
    }

    private void changeRaidLevelComplete(string res)
    {
        // The blocker is cleared before the null check, so the error path also releases it.
        TavernMenuManager.Instance.blocker.gameObject.SetActive(false);
        if (res == null)
        {
            NetworkManager.ErrorResponse("ERROR CHANGING RAID LEVEL", true);
            return;
        }
        
        JSONNode jSONNode = NetworkManager.DeserializeJson(res);
        // The reply's level becomes the raid level while the HP fraction stays the same, so the HP
        // text is recomputed against the new level's base HP.
        GameState.me.playerRaidData.raidLevel = jSONNode["playerCurrentRaidLevel"].AsInt;
        Debug.Log(GameState.me.playerRaidData.raidLevel);
        dragonNameText.text = string.Format("Dragon (Level {0})", GameUtil.FormatInteger( GameState.me.playerRaidData.raidLevel));
        raidHpLeftText.text = string.Format("HP Remaining: {0}/{1}", GameUtil.FormatInteger(Mathf.FloorToInt(GameState.me.playerRaidData.raidHpPercentLeft * CharacterStatsCollection.characterStatsConfigs[Constants.RAID_LEVEL_TO_DRAGON_STATS_ID[GameState.me.playerRaidData.raidLevel]].baseHp)), GameUtil.FormatInteger(CharacterStatsCollection.characterStatsConfigs[ Constants.RAID_LEVEL_TO_DRAGON_STATS_ID[GameState.me.playerRaidData.raidLevel] ].baseHp));
    }
}
