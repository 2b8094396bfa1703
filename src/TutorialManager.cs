/*
 * Names the tutorial steps, mostly map-system steps tied to story battles, and keeps a singleton
 * whose PlayTutorial records a step on the player's state.
 */
using UnityEngine;

public enum TutorialEnum {
	/// <summary>
	/// None is value 0, so a field of this enum that was never set reads as None.
	/// </summary>
	None,
	/// <summary>
	/// Values follow declaration order, so inserting a step in the middle renumbers every step
	/// after it.
	/// </summary>
	MapSystem_Intro,
	MapSystem_BeforeStoryBattle1_1,
	MapSystem_WaitingToClearStoryBattle1_1,
	MapSystem_WaitingToUnlockStoryBattle1_2,
	MapSystem_BeforeStoryBattle1_2,
	MapSystem_WaitingToClearStoryBattle1_2,
	MapSystem_BeforeStoryBattle1_3,
	MapSystem_WaitingToClearStoryBattle1_3,
	MapSystem_WaitingToUnlockStoryBattle1_4,
	MapSystem_WaitingToClearStoryBattle1_4,
	MapSystem_IntroPvp,
	MapSystem_WaitingToWin1PvP,
	MapSystem_WaitingToUnlockStoryBattle1_5,
	MapSystem_WaitingToClearStoryBattle1_5,
	MapSystem_WaitingToClearStoryBattle1_6,
	MapSystem_WaitingToClearStoryBattle1_7,
	Gacha_GachaIntro8,
	MapSystem_WaitingToUnlockStoryBattle2_1,
	MapSystem_WaitingToClearStoryBattle2_1,
	MapSystem_WaitingToUnlockStoryBattle2_2,
	MapSystem_WaitingToClearStoryBattle2_2,
	MapSystem_WaitingToUnlockStoryBattle2_3,
	MapSystem_WaitingToClearStoryBattle2_3,
	MapSystem_WaitingToClearStoryBattle2_4
}

public class TutorialManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake; if two managers awake, the later one wins.
	/// </summary>
	public static TutorialManager Instance;

	void Awake(){
		Instance = this;
	}

	public void PlayTutorial(TutorialEnum tutorialEnum){
		// Only records the step; nothing is shown or started here.
		GameState.me.currentTutorialEnum = tutorialEnum;
	}
}
