/*
 * A serializable record of a custom character: appearance names, four stat values, trait and item
 * names, a special ability and a flag for having gone over the points.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveCharacterData
{
	public string characterName;
	public string characterDescription;
	public string bodyType;
	public string bodyColorName;
	public string hairType;
	public string hairColorName;
	public string facialHair;
	public string skinColorName;
	public string legsColorName;
	public string eyesType;
	public string eyesColorName;
	public string startingHeadPiece;
	public int endurance;
	public int strength;
	public int accuracy;
	public int speed;
	public List<string> traits = new List<string>();
	public List<string> items = new List<string>();
	public string specialAbility;
	public bool exceededPoints;
}
