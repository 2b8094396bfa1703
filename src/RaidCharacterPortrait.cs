/*
 * Fills a portrait slot with a character's rectangular profile sprite, looked up by id, plus its
 * level as "Lvl N" and its name, and clears the image's material.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaidCharacterPortrait : MonoBehaviour {

    public Image displayImage;
    public Text levelText;
    public Text nameText;

    public void SetCharacterData(PlayerCharacterData playerCharacterData)
    {
        displayImage.sprite = ProfileSnapShot.rectangleProfileImgs[playerCharacterData.id];
        displayImage.material = null;
        
        levelText.text = "Lvl " + playerCharacterData.level;
        nameText.text = playerCharacterData.name;
    }
	
}
