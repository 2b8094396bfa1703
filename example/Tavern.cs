// The start: does the engine's part for the tavern scene and no more. It builds the scene's objects
// and wires their fields as the scene would, loads the player's state, starts the stand-in game
// server, calls Awake and Start, then presses buttons as a player would and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Load fills the static GameState and the static server before any object exists, and Build then
/// creates the tree whose roots are kept in roots. Each Button that Perform can reach is stored in
/// buttons under an action string. Build hides the menus and dialogues before Awake and Start run.
/// Perform and Screen both read that shared tree and the static state, so Load must come first, and
/// a second Load resets the statics and builds a fresh Tavern.
/// </summary>
public class Tavern {
	/// <summary>
	/// Kept static so that a later Load can stop the server an earlier Load started.
	/// </summary>
	public static GameServer server;
	public TavernMenuManager manager;
	public Dropdown levelDropdown;
	/// <summary>
	/// Maps each action string Perform accepts, such as "map", "node:1" or "normal", to its Button.
	/// A later Press with the same action replaces the earlier entry.
	/// </summary>
	public readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
	/// <summary>
	/// Top-level objects in creation order. Call and Screen walk them in this order, so the Tavern
	/// Menu Manager gets Awake and Start before the other roots.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// IncludeFields lets System.Text.Json fill GameState's public fields, which it would otherwise
	/// skip, and the enum converter reads currentTutorialEnum from its name.
	/// </summary>
	static readonly JsonSerializerOptions playerOptions = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

	// The JSON holds what the server hands over at login ("player", "eventEndTime", "characters")
	// and the stand-in server's own data ("server").
	public static Tavern Load(string json) {
		// The text is parsed twice: here with System.Text.Json for the player and server objects,
		// and below with SimpleJSON for the characters, because PlayerCharacterData reads
		// SimpleJSON nodes.
		JsonObject data = JsonNode.Parse(json).AsObject();
		// Sets the active scene name that Screen tests. A later StartCombat or StartRaidCombat
		// changes it.
		SceneManager.LoadScene("TavernScene");
		// GameState.me must exist before the characters are built, because each
		// PlayerCharacterData constructor appends its id to GameState.me.playerCharacterIds.
		GameState.me = data["player"].Deserialize<GameState>(playerOptions);
		GameState.eventEndTime = (long)data["eventEndTime"];
		// These statics outlive a Load, so they are emptied here. Otherwise a second Load would
		// keep the first player's characters, equipment and snapshot images.
		GameState.characters.Clear();
		GameState.equips.Clear();
		GameState.skills.Clear();
		GameState.currentWorldMapNodeConfig = null;
		ProfileSnapShot.rectangleProfileImgs.Clear();
		// A repeated id keeps the last entry in characters, but each occurrence still appends to
		// playerCharacterIds.
		foreach (JSONNode character in JSON.Parse(json)["characters"] as JSONArray) {
			PlayerCharacterData playerCharacter = new PlayerCharacterData(character, true);
			GameState.characters[playerCharacter.id] = playerCharacter;
		}

		// Stops the server of any earlier Load, so only one runs at a time.
		server?.Stop();
		server = new GameServer(data["server"].AsObject());
		server.Start();
		// From here on, NetworkManager.CreatePost prefixes every path with this server's url.
		NetworkManager.serverUrl = server.url;

		Tavern tavern = new Tavern();
		// Build must finish first because Awake and Start read the fields it wires. Awake runs
		// over every root before any Start runs.
		tavern.Build();
		tavern.Call("Awake");
		tavern.Call("Start");
		return tavern;
	}

	// A press on what is hidden or not interactable does nothing, as in the engine.
	public void Perform(string action) {
		// "level:N" picks option N counting from 1, so "level:2" sets value 1. A non-numeric N
		// makes int.Parse throw. Unlike a button, the dropdown is not checked for interactable.
		if (action.StartsWith("level:")) {
			if (levelDropdown.gameObject.activeInHierarchy) {
				levelDropdown.value = int.Parse(action.Substring(6)) - 1;
			}
			return;
		}
		// An unknown action throws rather than being ignored, so a mistyped argument stops the
		// run.
		if (!buttons.ContainsKey(action)) {
			throw new ArgumentException("unknown action: " + action);
		}
		Button button = buttons[action];
		// activeInHierarchy needs every ancestor to be active. For example, "embark" does nothing
		// while World Map is hidden.
		if (button.gameObject.activeInHierarchy && button.interactable) {
			button.onClick.Invoke();
		}
	}

	public string Screen() {
		var screen = new StringBuilder();
		AudioSource sfx = AudioSystem.Instance.sfxSource;
		// Sounds are listed once and then cleared, so each printout shows only the sounds the last
		// action caused.
		if (sfx.played.Count > 0) {
			screen.AppendLine("Sounds: " + string.Join(", ", sfx.played));
			sfx.played.Clear();
		}
		string scene = SceneManager.GetActiveScene().name;
		// After a combat scene loads, only the scene line is printed and the tavern tree is not
		// described.
		if (scene == "CombatScene") {
			return screen.AppendLine("Scene: CombatScene, stage " + GameState.currentStageId).ToString();
		}
		if (scene == "RaidCombatScene") {
			return screen.AppendLine("Scene: RaidCombatScene, party " + string.Join(", ", GameState.me.playerRaidData.teammatesCharactersIDList)).ToString();
		}
		screen.AppendLine("Tutorial: " + GameState.me.currentTutorialEnum);
		foreach (GameObject root in roots) {
			Describe(root, screen);
		}
		RectTransform indicator = manager.newWorldMapMenu.battleIndicatorHolder;
		foreach (NewMapNode node in manager.newWorldMapMenu.mapNodeList) {
			// Node x positions are 100 times the node's index, so at most one node can match the
			// indicator's position exactly.
			if (indicator.gameObject.activeInHierarchy && node.GetComponent<RectTransform>().anchoredPosition.Equals(indicator.anchoredPosition)) {
				screen.AppendLine("Battle Indicator on: " + node.name);
			}
		}
		return screen.ToString();
	}

	/// <summary>
	/// Tests activeSelf rather than activeInHierarchy, because returning early at a hidden parent
	/// already skips its subtree. A Text prints only when it is non-empty, an Image with no sprite
	/// prints its name in brackets, and a Button prints only when it is locked.
	/// </summary>
	static void Describe(GameObject shown, StringBuilder screen) {
		if (!shown.activeSelf) {
			return;
		}
		Text text = shown.GetComponent<Text>();
		Image image = shown.GetComponent<Image>();
		RawImage rawImage = shown.GetComponent<RawImage>();
		Button button = shown.GetComponent<Button>();
		Dropdown dropdown = shown.GetComponent<Dropdown>();
		if (text != null && text.text.Length > 0) screen.AppendLine(shown.name + ": " + text.text);
		if (image != null) screen.AppendLine(image.sprite != null ? shown.name + ": " + image.sprite.name : "[" + shown.name + "]");
		if (rawImage != null && rawImage.texture != null) screen.AppendLine(shown.name + ": " + rawImage.texture.name);
		if (button != null && !button.interactable) screen.AppendLine("(locked " + shown.name + ")");
		if (dropdown != null) screen.AppendLine(shown.name + ": " + string.Join(" | ", dropdown.options.Select(option => option.text)));
		if (!shown.transform.localScale.Equals(Vector3.one)) screen.AppendLine(shown.name + " scale: " + shown.transform.localScale);
		foreach (Transform child in shown.transform) {
			Describe(child.gameObject, screen);
		}
	}

	void Call(string method) {
		foreach (GameObject root in roots) {
			Call(root, method);
		}
	}

	// Unity calls Awake and Start on active objects only.
	static void Call(GameObject target, string method) {
		// Returning before the children means an inactive parent also keeps its active children
		// from getting Awake and Start.
		if (!target.activeSelf) {
			return;
		}
		foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>()) {
			// Finds the method by name through reflection, private ones included. A component that
			// lacks the method is passed over by ?., and the method is invoked with no arguments.
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
		}
		foreach (Transform child in target.transform) {
			Call(child.gameObject, method);
		}
	}

	/// <summary>
	/// A null parent makes the object a root, which Call and Screen walk. Any other object is
	/// reachable only through its parent's transform.
	/// </summary>
	GameObject Node(string name, Transform parent) {
		GameObject created = new GameObject(name);
		if (parent == null) {
			roots.Add(created);
		} else {
			created.transform.SetParent(parent);
		}
		return created;
	}

	T Add<T>(string name, Transform parent) where T : Component, new() {
		return Node(name, parent).AddComponent<T>();
	}

	Text Label(string name, Transform parent) {
		return Add<Text>(name, parent);
	}

	/// <summary>
	/// The action is the key Perform uses. The name is only what Screen prints.
	/// </summary>
	Button Press(string action, string name, Transform parent, UnityAction onClick) {
		Button button = Add<Button>(name, parent);
		button.onClick.AddListener(onClick);
		buttons[action] = button;
		return button;
	}

	// Sets a field the scene wires, [SerializeField] private ones included.
	static void Wire(object target, string field, object value) {
		// GetField returns null for a name that does not exist, so a misspelt field makes SetValue
		// throw during Build.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	void Build() {
		// Created first so that it is the first root and gets Awake and Start before the other
		// roots.
		manager = Add<TavernMenuManager>("Tavern Menu Manager", null);
		Add<TutorialManager>("Tutorial Manager", null);
		AudioSystem audio = Add<AudioSystem>("Audio System", null);
		// PlaySFX plays through this source, and Screen reads its played list.
		audio.sfxSource = audio.gameObject.AddComponent<AudioSource>();
		TavernScene scene = Add<TavernScene>("Tavern Scene", null);
		scene.snapShotCamera = Add<Camera>("Snapshot Camera", scene.transform);
		scene.snapShotCharacter = Add<SnapShotCharacter>("Snapshot Character", scene.transform);
		scene.snapShotCharacter.characterOutfitHelper = scene.snapShotCharacter.gameObject.AddComponent<CharacterOutfitHelper>();

		Transform canvas = Node("Canvas", null).transform;
		TavernUi tavernUi = manager.tavernUi = Add<TavernUi>("Tavern UI", canvas);
		// Opening either menu also hides Tavern UI, so the World and Raid buttons cannot be
		// pressed until something reactivates it.
		Press("map", "World Button", tavernUi.transform, () => { manager.newWorldMapMenu.ShowMenu(); tavernUi.gameObject.SetActive(false); });
		tavernUi.worldButtonNotification = Add<Image>("World Button Notification", buttons["map"].transform).gameObject;
		Press("raid", "Raid Button", tavernUi.transform, () => { manager.raidMenu.ShowMenu(); tavernUi.gameObject.SetActive(false); });
		BuildWorldMap(canvas);
		BuildRaidMenu(canvas);

		ConfirmFatigueMenu fatigueMenu = manager.confirmFatigueMenu = Add<ConfirmFatigueMenu>("Fatigue Dialogue", canvas);
		Label("Fatigue Message", fatigueMenu.transform).text = "Your heroes are fatigued. Fight anyway?";
		Press("accept", "Accept", fatigueMenu.transform, fatigueMenu.OnAcceptButtonClick);
		Press("cancel", "Cancel", fatigueMenu.transform, fatigueMenu.OnCancelButtonClick);
		manager.blocker = Add<Image>("Blocker", canvas).gameObject.AddComponent<Blocker>();
		MessageDialogueInstance dialogue = manager.messageDialogue = Add<MessageDialogueInstance>("Message Dialogue", canvas);
		dialogue.messageText = Label("Message", dialogue.transform);
		Press("retry", "Retry", dialogue.transform, dialogue.OnRetryButtonClick);

		// These are hidden after Build and before Awake, so Call skips their Awake and Start
		// entirely during Load.
		foreach (Component hidden in new Component[] { manager.newWorldMapMenu, manager.raidMenu, fatigueMenu, manager.blocker, dialogue }) {
			hidden.gameObject.SetActive(false);
		}
	}

	void BuildWorldMap(Transform canvas) {
		NewWorldMapMenu map = manager.newWorldMapMenu = Add<NewWorldMapMenu>("World Map", canvas);
		map.scrollContent = Node("Map", map.transform);
		map.zoomMultiplierText = Label("Zoom", map.transform);
		Press("zoom", "Zoom In", map.transform, () => map.setZoom(true));
		Press("unzoom", "Zoom Out", map.transform, () => map.setZoom(false));
		map.backButtonText = Label("Back Label", Press("close", "Back", map.transform, map.OnCloseButtonClick).transform);
		map.mapNodeList = new List<NewMapNode>();
		// Builds one NewMapNode per config, in the dictionary's enumeration order.
		foreach (WorldMapNodeConfig config in WorldMapNodeCollection.worldMapNodeConfigs.Values) {
			NewMapNode node = Add<NewMapNode>("Node " + config.id, map.scrollContent.transform);
			node.mapNodeID = config.id;
			// Example: the third node built (Count 2) with id 7 gets position (200, 60), because 7
			// % 3 is 1.
			node.GetComponent<RectTransform>().anchoredPosition = new Vector2(100 * map.mapNodeList.Count, 60 * (config.id % 3));
			node.nameText = Label("Node " + config.id + " Name", node.transform);
			node.battleIndicator = Add<Image>("Node " + config.id + " Battle Mark", node.transform).gameObject;
			Press("node:" + config.id, "Node " + config.id + " Button", node.transform, node.OnNodeButtonClick);
			map.mapNodeList.Add(node);
		}
		// Created after the nodes under the same scroll content. Screen matches its position
		// against each node's position.
		map.battleIndicatorHolder = Add<Image>("Battle Indicator", map.scrollContent.transform).GetComponent<RectTransform>();

		map.objectivePanelUi = Node("Objective Panel", map.transform);
		map.objectiveTitleText = Label("Objectives Title", map.objectivePanelUi.transform);
		map.noObjectiveText = Label("No Objectives Label", map.objectivePanelUi.transform);
		map.objectivePanelContainer = Node("Objective Container", map.objectivePanelUi.transform).transform;
		WorldMapObjectivePanel objectivePanel = Add<WorldMapObjectivePanel>("Objective", map.objectivePanelContainer);
		objectivePanel.titleText = Label("Objective Title", objectivePanel.transform);
		objectivePanel.requirementTexts = Enumerable.Range(1, 3).Select(n => Label("Requirement " + n, objectivePanel.transform)).ToList();
		map.objectivePanels = new List<WorldMapObjectivePanel> { objectivePanel };

		QuestInformationPanel quest = map.questInformationPanel = Add<QuestInformationPanel>("Quest Panel", map.transform);
		// QuestInformationPanel keeps these as non-public fields, so they are set through Wire
		// instead of by assignment.
		Wire(quest, "titleText", Label("Quest Title", quest.transform));
		Wire(quest, "environmentPreviewImage", Add<RawImage>("Environment Preview", quest.transform));
		GameObject combatPanel = Node("Node Combat", quest.transform);
		GameObject storyPanel = Node("Story Combat", quest.transform);
		Wire(quest, "worldmapCombatPanel", combatPanel);
		Wire(quest, "storyCombatPanel", storyPanel);
		Wire(quest, "nodeDescriptionText", Label("Node Description", combatPanel.transform));
		Wire(quest, "storyDescriptionText", Label("Story Description", storyPanel.transform));
		map.normalText = Difficulty(quest, combatPanel, WorldmapNodeDifficultyEnum.Normal, "normalButton");
		map.hardText = Difficulty(quest, combatPanel, WorldmapNodeDifficultyEnum.Hard, "hardButton");
		map.expertText = Difficulty(quest, combatPanel, WorldmapNodeDifficultyEnum.Expert, "expertButton");
		map.battleText = Label("Embark Label", Press("embark", "Embark", combatPanel.transform, quest.OnEmbarkButtonClick).transform);
		Press("story", "Story Battle", storyPanel.transform, quest.OnStoryButtonClick);
	}

	/// <summary>
	/// Registers the button in buttons under the lower-cased enum name ("normal", "hard" or
	/// "expert"), wires it into the panel field named by field, and returns its label, which the
	/// caller stores on the map.
	/// </summary>
	Text Difficulty(QuestInformationPanel quest, GameObject combatPanel, WorldmapNodeDifficultyEnum difficulty, string field) {
		string name = difficulty.ToString();
		WorldmapNodeDifficulty button = Add<WorldmapNodeDifficulty>(name, combatPanel.transform);
		button.difficulty = difficulty;
		button.questInformationPanel = quest;
		button.button = button.gameObject.AddComponent<Button>();
		button.button.onClick.AddListener(button.onPress);
		buttons[name.ToLower()] = button.button;
		button.selectedHighlight = Add<Image>(name + " Selected", button.transform).gameObject;
		button.threeStarMark = Add<Image>(name + " Three Stars", button.transform).gameObject;
		Wire(quest, field, button);
		return Label(name + " Label", button.transform);
	}

	void BuildRaidMenu(Transform canvas) {
		RaidMenu raid = manager.raidMenu = Add<RaidMenu>("Raid Menu", canvas);
		raid.timerText = Label("Timer", raid.transform);
		raid.eventResourcePanel = Add<ItemPanel>("Event Currency", raid.transform);
		raid.eventResourcePanel.amountText = Label("Event Currency Amount", raid.eventResourcePanel.transform);
		raid.eventItemPanelContainer = Node("Rewards", raid.transform).transform;
		// This template object is itself an active child of Rewards, so Screen describes it along
		// with the panels.
		raid.eventItemPanelPrefab = Add<EventItemPanel>("Reward", raid.eventItemPanelContainer);
		raid.eventItemPanelPrefab.rewardText = Label("Reward Text", raid.eventItemPanelPrefab.transform);
		raid.eventItemInfo = Add<StockItemInfo>("Item Info", raid.transform);
		raid.dragonNameText = Label("Dragon Name", raid.transform);
		raid.raidHpLeftText = Label("Dragon HP", raid.transform);
		raid.mainCharacterPortrait = Portrait("Main Portrait", raid.transform);
		// Four teammate portraits, plus the main portrait above.
		raid.otherCharacterPortraits = Enumerable.Range(1, 4).Select(n => Portrait("Teammate " + n, raid.transform)).ToList();
		raid.raidEmbarkButton = Press("raid-embark", "Raid Embark", raid.transform, raid.OnEmbarkButtonClick);
		raid.levelLabelText = Label("Raid Level", raid.transform);
		raid.dropDownButtonObject = Node("Level Dropdown", raid.transform);
		// Also kept on Tavern so that Perform can set its value directly.
		levelDropdown = raid.raidLevelDifficultyDropDown = raid.dropDownButtonObject.AddComponent<Dropdown>();
		levelDropdown.captionText = raid.levelLabelText;
		// The handler is called without the new index.
		levelDropdown.onValueChanged.AddListener(value => raid.OnLevelDropDownValueChanged());
	}

	RaidCharacterPortrait Portrait(string name, Transform parent) {
		RaidCharacterPortrait portrait = Add<RaidCharacterPortrait>(name, parent);
		portrait.displayImage = Add<Image>(name + " Image", portrait.transform);
		portrait.levelText = Label(name + " Level", portrait.transform);
		portrait.nameText = Label(name + " Name", portrait.transform);
		return portrait;
	}
}
