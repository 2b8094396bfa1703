/*
 * Holds the player's raid state: the level, the remaining dragon HP as a fraction, and the
 * teammate player and character ids. raidHpPercentLeft starts at -1, which hasExistingRaid reads
 * as no raid; the setters keep the lists they are given, not copies.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaidData  {

    public int raidLevel;
    public float raidHpPercentLeft;
    public List<long> teammatesIDList;
    public List<long> teammatesCharactersIDList;

    public RaidData()
    {
        raidLevel = 1;
        raidHpPercentLeft = -1;
        teammatesIDList = new List<long>();
        teammatesCharactersIDList = new List<long>();
    }

    public void setTeammatesIDList(List<long> playerIds)
    {
        this.teammatesIDList = playerIds;
    }

    public void setTeammatesCharactersIDs(List<long> characterIds)
    {
        this.teammatesCharactersIDList = characterIds;
    }

    public bool hasExistingRaid
    {
        get {return raidHpPercentLeft != -1;}
    }
}
