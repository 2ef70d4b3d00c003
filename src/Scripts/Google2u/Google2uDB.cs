/*
 * Defines two serializable row types, one for a status-effect name table and one for an unlock
 * name table, each holding one trimmed text per language column. Both implement IGoogle2uRow by
 * exposing the same nine columns in a fixed order. A column can be read by position through the
 * indexer or GetStringDataByIndex, or by its field name through GetStringData. ToString lists
 * every column for inspection. Neither class changes its fields after construction.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
namespace Google2u
{
[System.Serializable]
public class StatusEffectNameDBRow : IGoogle2uRow
{
	/// <summary>
	/// The nine public column fields follow the order GetStringDataByIndex uses for indexes 0 to 8.
	/// System.Serializable lets Unity serialize them.
	/// </summary>
	public string _English;
	public string _Translation;
	public string _Spanish;
	public string _Chinese;
	public string _German;
	public string _Brazilian;
	public string _French;
	public string _Russian;
	public string _Korean;
	static System.Collections.Generic.Dictionary<string,int> StatusEffectNameDB_FullIndex;
	/// <summary>
	/// Length is fixed at 9 to match the nine columns, so callers can loop i from 0 to Length-1
	/// over the indexer.
	/// </summary>
	public int Length
	{
		get{return 9;}
	}
	public string this[int i]
	{
		get{return GetStringDataByIndex(i);}
	}
	/// <summary>
	/// Each language argument is trimmed, so " Hola " is stored as "Hola". A null argument throws,
	/// because Trim is called on it.
	/// </summary>
	public StatusEffectNameDBRow(string __STRING_ID,string __English,string __Translation,string __Spanish,string __Chinese,string __German,string __Brazilian,string __French,string __Russian,string __Korean)
	{
		_English=__English.Trim();
		_Translation=__Translation.Trim();
		_Spanish=__Spanish.Trim();
		_Chinese=__Chinese.Trim();
		_German=__German.Trim();
		_Brazilian=__Brazilian.Trim();
		_French=__French.Trim();
		_Russian=__Russian.Trim();
		_Korean=__Korean.Trim();
	}
	/// <summary>
	/// Maps a position to a column. An index outside 0 to 8, such as 9 or -1, falls through the
	/// switch and returns string.Empty rather than throwing.
	/// </summary>
	public string GetStringDataByIndex(int index)
	{
		string t = string.Empty;
		switch(index)
		{
			case 0:
				t=_English.ToString();
				break;
			case 1:
				t=_Translation.ToString();
				break;
			case 2:
				t=_Spanish.ToString();
				break;
			case 3:
				t=_Chinese.ToString();
				break;
			case 4:
				t=_German.ToString();
				break;
			case 5:
				t=_Brazilian.ToString();
				break;
			case 6:
				t=_French.ToString();
				break;
			case 7:
				t=_Russian.ToString();
				break;
			case 8:
				t=_Korean.ToString();
				break;
		}
		return t;
	}
	/// <summary>
	/// Matches the exact, case-sensitive field name including the leading underscore. "_German"
	/// works, but "German" or "_german" returns string.Empty.
	/// </summary>
	public string GetStringData(string colID)
	{
		string t = string.Empty;
		switch(colID)
		{
			case "_English":
				t=_English.ToString();
				break;
			case "_Translation":
				t=_Translation.ToString();
				break;
			case "_Spanish":
				t=_Spanish.ToString();
				break;
			case "_Chinese":
				t=_Chinese.ToString();
				break;
			case "_German":
				t=_German.ToString();
				break;
			case "_Brazilian":
				t=_Brazilian.ToString();
				break;
			case "_French":
				t=_French.ToString();
				break;
			case "_Russian":
				t=_Russian.ToString();
				break;
			case "_Korean":
				t=_Korean.ToString();
				break;
		}
		return t;
	}
	/// <summary>
	/// Appends one "{name : value} " block per column in index order, so the result ends with a
	/// space. A field set to null after construction would make this throw.
	/// </summary>
	public override string ToString()
	{
		string rowString = string.Empty;
		rowString+="{_English : "+_English.ToString()+"} ";
		rowString+="{_Translation : "+_Translation.ToString()+"} ";
		rowString+="{_Spanish : "+_Spanish.ToString()+"} ";
		rowString+="{_Chinese : "+_Chinese.ToString()+"} ";
		rowString+="{_German : "+_German.ToString()+"} ";
		rowString+="{_Brazilian : "+_Brazilian.ToString()+"} ";
		rowString+="{_French : "+_French.ToString()+"} ";
		rowString+="{_Russian : "+_Russian.ToString()+"} ";
		rowString+="{_Korean : "+_Korean.ToString()+"} ";
		return rowString;
	}
}
/// <summary>
/// Repeats the nine columns, constructor and lookups of StatusEffectNameDBRow, so the same index,
/// name and trimming rules apply here.
/// </summary>
[System.Serializable]
public class UnlockNameDBRow : IGoogle2uRow
{
	public string _English;
	public string _Translation;
	public string _Spanish;
	public string _Chinese;
	public string _German;
	public string _Brazilian;
	public string _French;
	public string _Russian;
	public string _Korean;
	static System.Collections.Generic.Dictionary<string,int> UnlockNameDB_FullIndex;
	public int Length
	{
		get{return 9;}
	}
	public string this[int i]
	{
		get{return GetStringDataByIndex(i);}
	}
	/// <summary>
	/// Trims every language argument as the other row type does. A null argument throws here too.
	/// </summary>
	public UnlockNameDBRow(string __STRING_ID,string __English,string __Translation,string __Spanish,string __Chinese,string __German,string __Brazilian,string __French,string __Russian,string __Korean)
	{
		_English=__English.Trim();
		_Translation=__Translation.Trim();
		_Spanish=__Spanish.Trim();
		_Chinese=__Chinese.Trim();
		_German=__German.Trim();
		_Brazilian=__Brazilian.Trim();
		_French=__French.Trim();
		_Russian=__Russian.Trim();
		_Korean=__Korean.Trim();
	}
	/// <summary>
	/// Indexes 0 to 8 select columns in field order. Any other index returns string.Empty.
	/// </summary>
	public string GetStringDataByIndex(int index)
	{
		string t = string.Empty;
		switch(index)
		{
			case 0:
				t=_English.ToString();
				break;
			case 1:
				t=_Translation.ToString();
				break;
			case 2:
				t=_Spanish.ToString();
				break;
			case 3:
				t=_Chinese.ToString();
				break;
			case 4:
				t=_German.ToString();
				break;
			case 5:
				t=_Brazilian.ToString();
				break;
			case 6:
				t=_French.ToString();
				break;
			case 7:
				t=_Russian.ToString();
				break;
			case 8:
				t=_Korean.ToString();
				break;
		}
		return t;
	}
	/// <summary>
	/// Only the exact field names with underscore match. Anything else, including null, returns
	/// string.Empty.
	/// </summary>
	public string GetStringData(string colID)
	{
		string t = string.Empty;
		switch(colID)
		{
			case "_English":
				t=_English.ToString();
				break;
			case "_Translation":
				t=_Translation.ToString();
				break;
			case "_Spanish":
				t=_Spanish.ToString();
				break;
			case "_Chinese":
				t=_Chinese.ToString();
				break;
			case "_German":
				t=_German.ToString();
				break;
			case "_Brazilian":
				t=_Brazilian.ToString();
				break;
			case "_French":
				t=_French.ToString();
				break;
			case "_Russian":
				t=_Russian.ToString();
				break;
			case "_Korean":
				t=_Korean.ToString();
				break;
		}
		return t;
	}
	/// <summary>
	/// Builds the same "{name : value} " listing as the other row type, with a trailing space.
	/// </summary>
	public override string ToString()
	{
		string rowString = string.Empty;
		rowString+="{_English : "+_English.ToString()+"} ";
		rowString+="{_Translation : "+_Translation.ToString()+"} ";
		rowString+="{_Spanish : "+_Spanish.ToString()+"} ";
		rowString+="{_Chinese : "+_Chinese.ToString()+"} ";
		rowString+="{_German : "+_German.ToString()+"} ";
		rowString+="{_Brazilian : "+_Brazilian.ToString()+"} ";
		rowString+="{_French : "+_French.ToString()+"} ";
		rowString+="{_Russian : "+_Russian.ToString()+"} ";
		rowString+="{_Korean : "+_Korean.ToString()+"} ";
		return rowString;
	}
}
}
