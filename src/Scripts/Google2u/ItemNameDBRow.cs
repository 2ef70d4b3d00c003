/*
 * Holds one row of a localized item-name table as nine trimmed strings, one per language column,
 * in the IGoogle2uRow shape. A cell can be read by position, through the indexer or
 * GetStringDataByIndex, or by column name through GetStringData. Both routes map onto the same
 * nine fields, and any unmatched key yields an empty string instead of an error.
 */
using Google2u;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Google2u
{
  [Serializable]
  public class ItemNameDBRow : IGoogle2uRow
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
    static Dictionary<string, int> columnIndexLookup;
    /// <summary>
    /// The first argument is accepted but not stored, so the row does not keep its own ID. Every
    /// other argument is trimmed, so passing null for any column throws NullReferenceException.
    /// </summary>
    public ItemNameDBRow(string __STRING_ID, string __English, string __Translation, string __Spanish, string __Chinese, string __German, string __Brazilian, string __French, string __Russian, string __Korean)
    {
      _English = __English.Trim();
      _Translation = __Translation.Trim();
      _Spanish = __Spanish.Trim();
      _Chinese = __Chinese.Trim();
      _German = __German.Trim();
      _Brazilian = __Brazilian.Trim();
      _French = __French.Trim();
      _Russian = __Russian.Trim();
      _Korean = __Korean.Trim();
    }
    public int Length
    {
      get
      {
        // Matches the nine cases in GetStringDataByIndex, so a loop from 0 to Length - 1 visits
        // each column once.
        return 9;
      }

    }
    public string this[int i]
    {
      get
      {
        return GetStringDataByIndex(i);
      }

    }
    public string GetStringDataByIndex(int index)
    {
      string result = string.Empty;
      // Position order is English, Translation, Spanish, Chinese, German, Brazilian, French,
      // Russian, Korean; for example, index 4 gives the German text, while -1 or 9 falls through
      // and returns the empty string.
      switch (index)
      {
        case 0:
          result = _English.ToString();
          break;
        case 1:
          result = _Translation.ToString();
          break;
        case 2:
          result = _Spanish.ToString();
          break;
        case 3:
          result = _Chinese.ToString();
          break;
        case 4:
          result = _German.ToString();
          break;
        case 5:
          result = _Brazilian.ToString();
          break;
        case 6:
          result = _French.ToString();
          break;
        case 7:
          result = _Russian.ToString();
          break;
        case 8:
          result = _Korean.ToString();
          break;
      }
      return result;
    }
    public string GetStringData(string colID)
    {
      string result = string.Empty;
      // Keys are the field names with their leading underscore, compared case-sensitively, so
      // "_German" matches but "German" or "_german" returns the empty string.
      switch (colID)
      {
        case "_English":
          result = _English.ToString();
          break;
        case "_Translation":
          result = _Translation.ToString();
          break;
        case "_Spanish":
          result = _Spanish.ToString();
          break;
        case "_Chinese":
          result = _Chinese.ToString();
          break;
        case "_German":
          result = _German.ToString();
          break;
        case "_Brazilian":
          result = _Brazilian.ToString();
          break;
        case "_French":
          result = _French.ToString();
          break;
        case "_Russian":
          result = _Russian.ToString();
          break;
        case "_Korean":
          result = _Korean.ToString();
          break;
      }
      return result;
    }
    public override string ToString()
    {
      // Builds one "{name : value} " segment per column in index order, leaving a trailing space;
      // an English value of "Sword" starts the text with "{_English : Sword} ".
      string s = string.Empty;
      s += "{_English : " + _English.ToString() + "} ";
      s += "{_Translation : " + _Translation.ToString() + "} ";
      s += "{_Spanish : " + _Spanish.ToString() + "} ";
      s += "{_Chinese : " + _Chinese.ToString() + "} ";
      s += "{_German : " + _German.ToString() + "} ";
      s += "{_Brazilian : " + _Brazilian.ToString() + "} ";
      s += "{_French : " + _French.ToString() + "} ";
      s += "{_Russian : " + _Russian.ToString() + "} ";
      s += "{_Korean : " + _Korean.ToString() + "} ";
      return s;
    }
  }

}
