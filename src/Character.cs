/*
 * Holds one character's record (name, cost, active flag, special power value and an optional
 * leaderboard name), built from a database row by SQLQuery and read back through plain getters.
 */
using UnityEngine;
using System;

[Serializable]
public class Character
{
	public  string  characterName;
	public  int     characterCost;
	/// <summary>
	/// Kept as the text read from the row's fourth column, not as a bool.
	/// </summary>
	public  string  isCharacterActive;
    public int isSpecialPower;
    public string charLeaderBoardName;
	/// <summary>
	/// This form leaves charLeaderBoardName null; the leaderboard query uses the five-argument form
	/// instead.
	/// </summary>
	public Character (string chName,int chCost,string chActive,int specialPower){
		this.characterName = chName;
		this.characterCost = chCost;
		this.isCharacterActive = chActive;
        this.isSpecialPower = specialPower;
        
	}

   

    public Character(string chName, int chCost, string chActive, int specialPower,string leaderboardName)
    {
        this.characterName = chName;
        this.characterCost = chCost;
        this.isCharacterActive = chActive;
        this.isSpecialPower = specialPower;
        this.charLeaderBoardName = leaderboardName;
    }

	public void setCharacterName(string charName){
		characterName = charName;
	}
	
	public string getIsCharacterActive () {
		return isCharacterActive;
	}
	
	public int getCharacterCost () {
		return characterCost;
	}
	
	public string getCharacterName () {
		return characterName;
	}

    public int getSpecialPower()
    {
        return isSpecialPower;
    }

    public string getLeaderBoardName()
    {
        return charLeaderBoardName;
    }
}
