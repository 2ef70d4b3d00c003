/*
 * Returns display text for game keys, either from fan-translation CSV files held in static
 * dictionaries or from per-language columns of the row tables on the GameController. RealAwake
 * must run first: it picks the language from session data, loads the CSV files once per process
 * when fan translations or translation files are enabled, and sets two interface flags. GetName
 * then picks a category, looks the key up in the fan dictionary or the row table, and falls back
 * to English for empty cells. Any failed lookup is caught and turned into an "E_"-prefixed string
 * instead of throwing.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class NameDB : MonoBehaviour {
	
	public GameController gc;
	
	public string language;
	/// <summary>
	/// Static, so it outlives any one NameDB instance: once set, later RealAwake calls skip
	/// reloading the CSV files.
	/// </summary>
	public static bool gotFanTranslations;
	
	//Fan Translations
	public static Dictionary<string, string> fanAgent = new Dictionary<string, string>();
	/// <summary>
	/// Each dictionary maps a key from the first CSV column to its translated text; each is filled
	/// by GetCSV for the file mapped to it there.
	/// </summary>
	public static Dictionary<string, string> fanItem = new Dictionary<string, string>();
	public static Dictionary<string, string> fanObject = new Dictionary<string, string>();
	public static Dictionary<string, string> fanStatusEffect = new Dictionary<string, string>();
	public static Dictionary<string, string> fanInterface = new Dictionary<string, string>();
	public static Dictionary<string, string> fanDialogue = new Dictionary<string, string>();
	public static Dictionary<string, string> fanDescription = new Dictionary<string, string>();
	public static Dictionary<string, string> fanUnlock = new Dictionary<string, string>();
	/// <summary>
	/// Splits only on commas followed by an even number of quote characters up to the end of the
	/// line, that is, commas outside quoted fields. For example, Key,"a, b",c gives Key, "a, b" and
	/// c.
	/// </summary>
	static string SPLIT_RE = ",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))";
	/// <summary>
	/// Alternatives run from longest to shortest, so a two-character break such as \r\n counts as
	/// one break rather than two.
	/// </summary>
	static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";
	static char[] TRIM_CHARS = { '\"' };
	
	void Awake() {
		
	}
	
	public bool setupNameDB = false;
	/// <summary>
	/// Awake and Start are empty, so this holds the whole setup. It needs
	/// GameController.gameController and its sessionDataBig to be set before it is called.
	/// </summary>
	public void RealAwake (){
		
		gc = GameController.gameController;

		// A null or empty session language falls back to "english", which GetName also uses for
		// unknown languages.
		if (gc.sessionDataBig.gameLanguage != string.Empty && gc.sessionDataBig.gameLanguage != null) {
			language = gc.sessionDataBig.gameLanguage;
		} else {
			language = "english";
		}
		
		// Files load if either flag is on, but GetName reads the dictionaries only when
		// fanTranslationsOn is set.
		if (gc.sessionDataBig.fanTranslationsOn || gc.translationFiles) {
			if (!gotFanTranslations) {
				GetTranslations();
			}
		}
		
		// Only the exact spellings True, true and TRUE turn a flag on. Any other value, including
		// an "E_" error string from GetName, leaves the flag as it was.
		if (gc.sessionDataBig.fanTranslationsOn) {
			string specialCharFit = gc.nameDB.GetName("SpecialCharacterSizeFitting", "Interface");
			if (specialCharFit == "True" || specialCharFit == "true" || specialCharFit == "TRUE") {
				gc.sessionDataBig.specialCharacterSizeFitting = true;
			}
			string usePolish = gc.nameDB.GetName("PolishCharacters", "Interface");
			if (usePolish == "True" || usePolish == "true" || usePolish == "TRUE") {
				gc.sessionDataBig.usePolishCharacters = true;
			}
		} else {
			// With fan translations off, both flags are always cleared, whatever earlier sessions
			// set.
			gc.sessionDataBig.specialCharacterSizeFitting = false;
			gc.sessionDataBig.usePolishCharacters = false;
		}
	}
	
	void Start () {
		
	}
	
	/// <summary>
	/// Each coroutine runs up to its yield and fills its dictionary only after the file read
	/// finishes, so the dictionaries are not yet filled when this returns. gotFanTranslations is
	/// set before that happens. The file names must match the cases in GetCSV's switch.
	/// </summary>
	public void GetTranslations() {
		StartCoroutine(GetCSV("SOR Names - AgentNameDB"));
		StartCoroutine(GetCSV("SOR Names - ItemNameDB"));
		StartCoroutine(GetCSV("SOR Names - ObjectNameDB"));
		StartCoroutine(GetCSV("SOR Names - StatusEffectNameDB"));
		StartCoroutine(GetCSV("SOR Names - InterfaceNameDB"));
		StartCoroutine(GetCSV("SOR Names - DialogueNameDB"));
		StartCoroutine(GetCSV("SOR Names - DescriptionNameDB"));
		StartCoroutine(GetCSV("SOR Names - UnlockNameDB"));
		
		gotFanTranslations = true;
	}
	
	IEnumerator GetCSV(string csvFileName) {
		string myText = string.Empty;
		WWW www = new WWW("file://" + Application.dataPath + "/Localization/" + csvFileName + ".csv");
		yield return www;
		// On an error myText stays empty. The dictionary is still cleared below, so a missing file
		// leaves that category empty rather than keeping older entries.
		if (www.error == null || www.error == string.Empty) {
			myText = www.text;
		}else {
			Debug.Log("Couldn't find file " + csvFileName + ".csv");
		}
		
		// A file name with no case leaves myDic null, and no dictionary changes.
		Dictionary<string, string> myDic = null;
		switch(csvFileName) {
		case "SOR Names - AgentNameDB":
			myDic = fanAgent;
			break;
		case "SOR Names - ItemNameDB":
			myDic = fanItem;
			break;
		case "SOR Names - ObjectNameDB":
			myDic = fanObject;
			break;
		case "SOR Names - StatusEffectNameDB":
			myDic = fanStatusEffect;
			break;
		case "SOR Names - InterfaceNameDB":
			myDic = fanInterface;
			break;
		case "SOR Names - DialogueNameDB":
			myDic = fanDialogue;
			break;
		case "SOR Names - DescriptionNameDB":
			myDic = fanDescription;
			break;
		case "SOR Names - UnlockNameDB":
			myDic = fanUnlock;
			break;
		}
		
		if(myDic != null) {
			myDic.Clear();
			// An empty text splits into a single empty line, which the loop skips because it
			// starts at 1.
			string[] lines = Regex.Split(myText, LINE_SPLIT_RE);
			for (int line = 1; line < lines.Length; line++) {
				string[] columns = Regex.Split(lines[line], SPLIT_RE);
				// Rows with no key or no value column are skipped, which also covers blank lines.
				if (columns.Length < 2 || columns[0] == string.Empty) continue;
				// The third column wins when present and non-empty; otherwise the second is used.
				// Cop,Police,Agent stores Agent, while Cop,Police and Cop,Police, both store
				// Police.
				if (columns.Length < 3 || columns[2] == string.Empty) { 
					// Removes one leading and one trailing quote, then turns doubled quotes into
					// single ones: "Say ""hi""" becomes Say "hi".
					string tempString = Regex.Replace(columns[1], "^\"|\"$", string.Empty);
					tempString = tempString.Replace("\"\"", "\"");
					// A key repeated on a later line overwrites the earlier value.
					myDic[columns[0]] = tempString;
				}else{
					string tempString = Regex.Replace(columns[2], "^\"|\"$", string.Empty);
					tempString = tempString.Replace("\"\"", "\"");
					myDic[columns[0]] = tempString;
				}
			}
		}
	}
	
	/// <summary>
	/// Parses the key as a name of the table's rowIds enum and uses its numeric value as the index
	/// into Rows. An unknown name makes Enum.Parse throw, and GetName catches that. The other
	/// GetRow methods work the same way on their own tables.
	/// </summary>
	public Google2u.AgentNameDBRow GetRowAgent(string in_RowString) {
		return gc.AgentNames.Rows[(int)Enum.Parse(typeof(Google2u.AgentNameDB.rowIds), in_RowString)];
	}
	
	public Google2u.ItemNameDBRow GetRowItem(string in_RowString) {
		return gc.ItemNames.Rows[(int)Enum.Parse(typeof(Google2u.ItemNameDB.rowIds), in_RowString)];
	}
	
	public Google2u.ObjectNameDBRow GetRowObject(string in_RowString) {
		return gc.ObjectNames.Rows[(int)Enum.Parse(typeof(Google2u.ObjectNameDB.rowIds), in_RowString)];
	}
	
	public Google2u.StatusEffectNameDBRow GetRowStatusEffect(string in_RowString) {
		return gc.StatusEffectNames.Rows[(int)Enum.Parse(typeof(Google2u.StatusEffectNameDB.rowIds), in_RowString)];
	}
	
	public Google2u.InterfaceNameDBRow GetRowInterface(string in_RowString) {
		return gc.InterfaceNames.Rows[(int)Enum.Parse(typeof(Google2u.InterfaceNameDB.rowIds), in_RowString)];
	}
	
	public Google2u.DialogueNameDBRow GetRowDialogue(string in_RowString) {
		return gc.DialogueNames.Rows[(int)Enum.Parse(typeof(Google2u.DialogueNameDB.rowIds), in_RowString)];
	}
	
	public Google2u.DescriptionNameDBRow GetRowDescription(string in_RowString) {
		return gc.DescriptionNames.Rows[(int)Enum.Parse(typeof(Google2u.DescriptionNameDB.rowIds), in_RowString)];
	}
	
	public Google2u.UnlockNameDBRow GetRowUnlock(string in_RowString) {
		return gc.UnlockNames.Rows[(int)Enum.Parse(typeof(Google2u.UnlockNameDB.rowIds), in_RowString)];
	}
	
	/// <summary>
	/// type chooses one of eight categories; any other type skips the switch and returns "E_" +
	/// myName. In fan mode, a missing key makes the dictionary indexer throw KeyNotFoundException,
	/// which the category's catch swallows.
	/// </summary>
	public string GetName(string myName, string type) {
		switch(type) {
		case "Agent":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					return fanAgent[myName];
				} else {
					string desiredLanguage = string.Empty;
					switch(language) {
						// English returns the cell directly, with no empty-cell fallback.
						case "english":
						return GetRowAgent(myName)._English;
						case "schinese":
						// Only the key rewrite depends on chineseVersion; the lookup below runs
						// for every schinese request.
						if(gc.chineseVersion)
							myName = ChineseOnlyAgent(myName);
							desiredLanguage = GetRowAgent(myName)._Chinese;
						break;
						case "german":
							desiredLanguage = GetRowAgent(myName)._German;
						break;
						case "spanish":
							desiredLanguage = GetRowAgent(myName)._Spanish;
						break;
						case "brazilian":
							desiredLanguage = GetRowAgent(myName)._Brazilian;
						break;
						case "russian":
							desiredLanguage = GetRowAgent(myName)._Russian;
						break;
						case "french":
							desiredLanguage = GetRowAgent(myName)._French;
						break;
						// The language code "koreana" reads the _Korean column.
						case "koreana":
							desiredLanguage = GetRowAgent(myName)._Korean;
						break;
						default:
						desiredLanguage = GetRowAgent(myName)._English;
						break;
					}
					// An empty cell in the chosen language falls back to English. For example,
					// German with an empty _German cell returns the _English text.
					if(desiredLanguage == string.Empty) {
						desiredLanguage = GetRowAgent(myName)._English;
					}
					return desiredLanguage;
				}
			}
			catch {
			}
			// Reached after a caught failure and leads to the "E_" + myName return. myName may
			// already carry a _Chinese suffix at that point.
			break;
		case "Item":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					return fanItem[myName];
				} else {
					string desiredLanguage = string.Empty;
					switch(language) {
						case "english":
						return GetRowItem(myName)._English;
						case "schinese":
						if(gc.chineseVersion)
							myName = ChineseOnlyItem(myName);
							desiredLanguage = GetRowItem(myName)._Chinese;
						break;
						case "german":
							desiredLanguage = GetRowItem(myName)._German;
						break;
						case "spanish":
							desiredLanguage = GetRowItem(myName)._Spanish;
						break;
						case "brazilian":
							desiredLanguage = GetRowItem(myName)._Brazilian;
						break;
						case "russian":
							desiredLanguage = GetRowItem(myName)._Russian;
						break;
						case "french":
							desiredLanguage = GetRowItem(myName)._French;
						break;
						case "koreana":
							desiredLanguage = GetRowItem(myName)._Korean;
						break;
						default:
						desiredLanguage = GetRowItem(myName)._English;
						break;
					}
					if(desiredLanguage == string.Empty) {
						desiredLanguage = GetRowItem(myName)._English;
					}
					return desiredLanguage;
				}
			}
			catch {
			}
			break;
		case "Object":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					return fanObject[myName];
				} else {
					string desiredLanguage = string.Empty;
					switch(language) {
						case "english":
						return GetRowObject(myName)._English;
						case "schinese":
						if(gc.chineseVersion)
							myName = ChineseOnlyObject(myName);
							desiredLanguage = GetRowObject(myName)._Chinese;
						break;
						case "german":
							desiredLanguage = GetRowObject(myName)._German;
						break;
						case "spanish":
							desiredLanguage = GetRowObject(myName)._Spanish;
						break;
						case "brazilian":
							desiredLanguage = GetRowObject(myName)._Brazilian;
						break;
						case "russian":
							desiredLanguage = GetRowObject(myName)._Russian;
						break;
						case "french":
							desiredLanguage = GetRowObject(myName)._French;
						break;
						case "koreana":
							desiredLanguage = GetRowObject(myName)._Korean;
						break;
						default:
						desiredLanguage = GetRowObject(myName)._English;
						break;
					}
					if(desiredLanguage == string.Empty) {
						desiredLanguage = GetRowObject(myName)._English;
					}
					return desiredLanguage;
				}
			}
			catch {
			}
			break;
		case "StatusEffect":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					return fanStatusEffect[myName];
				} else {
					string desiredLanguage = string.Empty;
					switch(language) {
						case "english":
						return GetRowStatusEffect(myName)._English;
						case "schinese":
						if(gc.chineseVersion)
							myName = ChineseOnlyStatusEffect(myName);
							desiredLanguage = GetRowStatusEffect(myName)._Chinese;
						break;
						case "german":
							desiredLanguage = GetRowStatusEffect(myName)._German;
						break;
						case "spanish":
							desiredLanguage = GetRowStatusEffect(myName)._Spanish;
						break;
						case "brazilian":
							desiredLanguage = GetRowStatusEffect(myName)._Brazilian;
						break;
						case "russian":
							desiredLanguage = GetRowStatusEffect(myName)._Russian;
						break;
						case "french":
							desiredLanguage = GetRowStatusEffect(myName)._French;
						break;
						case "koreana":
							desiredLanguage = GetRowStatusEffect(myName)._Korean;
						break;
						default:
						desiredLanguage = GetRowStatusEffect(myName)._English;
						break;
					}
					if(desiredLanguage == string.Empty) {
						desiredLanguage = GetRowStatusEffect(myName)._English;
					}
					return desiredLanguage;
				}
			}
			catch {
			}
			break;
		case "Interface":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					return fanInterface[myName];
				} else {
					string desiredLanguage = string.Empty;
					switch(language) {
						case "english":
						return GetRowInterface(myName)._English;
						case "schinese":
						if(gc.chineseVersion)
							myName = ChineseOnlyInterface(myName);
							desiredLanguage = GetRowInterface(myName)._Chinese;
						break;
						case "german":
							desiredLanguage = GetRowInterface(myName)._German;
						break;
						case "spanish":
							desiredLanguage = GetRowInterface(myName)._Spanish;
						break;
						case "brazilian":
							desiredLanguage = GetRowInterface(myName)._Brazilian;
						break;
						case "russian":
							desiredLanguage = GetRowInterface(myName)._Russian;
						break;
						case "french":
							desiredLanguage = GetRowInterface(myName)._French;
						break;
						case "koreana":
							desiredLanguage = GetRowInterface(myName)._Korean;
						break;
						default:
						desiredLanguage = GetRowInterface(myName)._English;
						break;
					}
					if(desiredLanguage == string.Empty) {
						desiredLanguage = GetRowInterface(myName)._English;
					}
					return desiredLanguage;
				}
			}
			catch {
			}
			break;
		// Dialogue has no Chinese-only key rewrite, and its failures return "E_NoDialog" from the
		// catch rather than "E_" + myName.
		case "Dialogue":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					return fanDialogue[myName];
				} else {
					string desiredLanguage = string.Empty;
					switch(language) {
						case "english":
						return GetRowDialogue(myName)._English;
						case "schinese":
							desiredLanguage = GetRowDialogue(myName)._Chinese;
						break;
						case "german":
							desiredLanguage = GetRowDialogue(myName)._German;
						break;
						case "spanish":
							desiredLanguage = GetRowDialogue(myName)._Spanish;
						break;
						case "brazilian":
							desiredLanguage = GetRowDialogue(myName)._Brazilian;
						break;
						case "russian":
							desiredLanguage = GetRowDialogue(myName)._Russian;
						break;
						case "french":
							desiredLanguage = GetRowDialogue(myName)._French;
						break;
						case "koreana":
							desiredLanguage = GetRowDialogue(myName)._Korean;
						break;
						default:
						desiredLanguage = GetRowDialogue(myName)._English;
						break;
					}
					if(desiredLanguage == string.Empty) {
						desiredLanguage = GetRowDialogue(myName)._English;
					}
					return desiredLanguage;
				}
			}
			catch {
				// This return also ends the case, which is why no break follows.
				return "E_NoDialog";
			}
		case "Description":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					return fanDescription[myName];
				} else {
					string desiredLanguage = string.Empty;
					switch(language) {
						case "english":
						return GetRowDescription(myName)._English;
						case "schinese":
						if(gc.chineseVersion)
							myName = ChineseOnlyDescription(myName);
							desiredLanguage = GetRowDescription(myName)._Chinese;
						break;
						case "german":
							desiredLanguage = GetRowDescription(myName)._German;
						break;
						case "spanish":
							desiredLanguage = GetRowDescription(myName)._Spanish;
						break;
						case "brazilian":
							desiredLanguage = GetRowDescription(myName)._Brazilian;
						break;
						case "russian":
							desiredLanguage = GetRowDescription(myName)._Russian;
						break;
						case "french":
							desiredLanguage = GetRowDescription(myName)._French;
						break;
						case "koreana":
							desiredLanguage = GetRowDescription(myName)._Korean;
						break;
						default:
						desiredLanguage = GetRowDescription(myName)._English;
						break;
					}
					if(desiredLanguage == string.Empty) {
						desiredLanguage = GetRowDescription(myName)._English;
					}
					return desiredLanguage;
				}
			}
			catch {
			}
			break;
		// Like Dialogue, Unlock applies no Chinese-only key rewrite.
		case "Unlock":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					return fanUnlock[myName];
				} else {
					string desiredLanguage = string.Empty;
					switch(language) {
						case "english":
						return GetRowUnlock(myName)._English;
						case "schinese":
							desiredLanguage = GetRowUnlock(myName)._Chinese;
						break;
						case "german":
							desiredLanguage = GetRowUnlock(myName)._German;
						break;
						case "spanish":
							desiredLanguage = GetRowUnlock(myName)._Spanish;
						break;
						case "brazilian":
							desiredLanguage = GetRowUnlock(myName)._Brazilian;
						break;
						case "russian":
							desiredLanguage = GetRowUnlock(myName)._Russian;
						break;
						case "french":
							desiredLanguage = GetRowUnlock(myName)._French;
						break;
						case "koreana":
							desiredLanguage = GetRowUnlock(myName)._Korean;
						break;
						default:
						desiredLanguage = GetRowUnlock(myName)._English;
						break;
					}
					if(desiredLanguage == string.Empty) {
						desiredLanguage = GetRowUnlock(myName)._English;
					}
					return desiredLanguage;
				}
			}
			catch {
			}
			break;
		}
		// Callers can tell a failed lookup by the "E_" prefix. A missing Item key Foo gives
		// "E_Foo".
		return "E_" + myName;
	}
	
	/// <summary>
	/// For the listed keys, returns the same key with "_Chinese" appended, so those suffixed names
	/// must exist in the row enum. Otherwise GetName fails and returns, for example,
	/// "E_Cop_Chinese". All other keys pass through unchanged.
	/// </summary>
	public string ChineseOnlyAgent(string myName) {
		if(myName == "Slave" || myName == "FormerSlave" || myName == "Slavemaster" || myName == "Cop" || myName == "Cop2" || myName == "Cannibal" || myName == "Zombie" || myName == "Gangbanger" || myName == "GangbangerB" || myName == "DrugDealer") {
			return myName+"_Chinese";
		} else {
			return myName;
		}
	}
	
	/// <summary>
	/// Same rule as ChineseOnlyAgent, applied to the object table's keys.
	/// </summary>
	public string ChineseOnlyObject(string myName) {
		if(myName == "PoliceBox" || myName == "DrugDen" || myName == "PoliceStation" || myName == "Prison") {
			return myName+"_Chinese";
		} else {
			return myName;
		}
	}
	
	/// <summary>
	/// Same suffix rule for item keys; the list includes names such as Cannibalize that also appear
	/// in other categories' lists.
	/// </summary>
	public string ChineseOnlyItem(string myName) {
		if(myName == "PoliceBaton" || myName == "SlaveHelmet" || myName == "SlaveHelmetRemote" || myName == "Cocaine" || myName == "Cigarettes" || myName == "Syringe" || myName == "Steroids" || myName == "CigaretteLighter" || myName == "Cannibalize" || myName == "Enslave" || myName == "ZombieSpit") {
			return myName+"_Chinese";
		} else {
			return myName;
		}
	}
	
	/// <summary>
	/// Same suffix rule for status effect keys.
	/// </summary>
	public string ChineseOnlyStatusEffect(string myName) {
		if (myName == "FleshFeast" || myName == "FleshFeast2" || myName == "Zombify" || myName == "Bloodlust" || myName == "Bloodlust2" || myName == "Addict" || myName == "Withdrawal" || myName == "Nicotine" || myName == "AboveTheLaw" || myName == "CannibalizeRestoresHealth") {
			return myName+"_Chinese";
		} else {
			return myName;
		}
	}
	
	/// <summary>
	/// Only one interface key is redirected to a _Chinese row.
	/// </summary>
	public string ChineseOnlyInterface(string myName) {
		if (myName == "LevelFeelingZombies_Name") {
			return myName+"_Chinese";
		} else {
			return myName;
		}
	}
	
	/// <summary>
	/// The description list mixes keys from agents, items, status effects and interface entries,
	/// because all of them are looked up by the same key in the description table.
	/// </summary>
	public string ChineseOnlyDescription(string myName) {
		if(myName == "Slavemaster" || myName == "Cop" || myName == "Cannibal" || myName == "Zombie" || myName == "Gangbanger" || myName == "GangbangerB" || myName == "Businessman" || myName == "PoliceBaton" || myName == "Cocaine" || myName == "Steroids" || myName == "IdentifyWand" || myName == "Cannibalize" || myName == "Enslave" || myName == "ZombieSpit" || myName == "Zombify" || myName == "Addict" || myName == "Withdrawal" || myName == "Nicotine" || myName == "AboveTheLaw" || myName == "SlaveHelmet" || myName == "SlaveHelmetRemote" || myName == "LevelFeelingZombies1" || myName == "LevelFeelingZombies2" || myName == "FeelingGood" || myName == "CanBorrowMoney" || myName == "Handcuffs" || myName == "TheLaw") {
			return myName+"_Chinese";
		} else {
			return myName;
		}
	}
}
