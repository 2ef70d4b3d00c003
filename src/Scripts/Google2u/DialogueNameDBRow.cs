/*
 * Holds one row of a localized dialogue-name table, with one trimmed string per language column
 * that the constructor sets. Callers read a cell by position through the indexer, which forwards
 * to GetStringDataByIndex, or by column name through GetStringData. Both use the same column order
 * and return an empty string for anything they do not recognize.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Google2u
{
	[System.Serializable]
	public class DialogueNameDBRow : IGoogle2uRow
	{
		// column: _English
		public string _English;
		// column: _Translation
		public string _Translation;
		// column: _Spanish
		public string _Spanish;
		// column: _Chinese
		public string _Chinese;
		// column: _German
		public string _German;
		// column: _Brazilian
		public string _Brazilian;
		// column: _French
		public string _French;
		// column: _Russian
		public string _Russian;
		// column: _Korean
		public string _Korean;

		private static Dictionary<string, int> columnIndices;

		/// <summary>
		/// Each argument is trimmed with Trim, so a null argument throws a NullReferenceException,
		/// and the stored fields never hold leading or trailing whitespace.
		/// </summary>
		public DialogueNameDBRow(string __STRING_ID, string __English, string __Translation, string __Spanish, string __Chinese, string __German, string __Brazilian, string __French, string __Russian, string __Korean)
		{
			_English = __English.Trim();
			_Translation = __Translation.Trim();
			_Spanish = __Spanish.Trim();
			_Chinese = __Chinese.Trim();
			_German = __German.Trim();
			_Brazilian = __Brazilian.Trim();
			_French = __French.Trim();
			_Russian= __Russian.Trim();
			_Korean = __Korean.Trim();
		}


		/// <summary>
		/// This is fixed at 9 to match cases 0 to 8 in GetStringDataByIndex, so looping from 0 to
		/// Length - 1 reaches every column.
		/// </summary>
		public int Length
		{
			get
			{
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

		/// <summary>
		/// An index outside 0 to 8, such as 9 or -1, matches no case and yields string.Empty rather
		/// than throwing.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string v = string.Empty;
			switch (index)
			{
				case 0: v = _English.ToString(); break;
				case 1: v = _Translation.ToString(); break;
				case 2: v = _Spanish.ToString(); break;
				case 3: v = _Chinese.ToString(); break;
				case 4: v = _German.ToString(); break;
				case 5: v = _Brazilian.ToString(); break;
				case 6: v = _French.ToString(); break;
				case 7: v = _Russian.ToString(); break;
				case 8: v = _Korean.ToString(); break;
			}
			return v;
		}

		/// <summary>
		/// Matching is exact and case-sensitive, so "_English" works but "English" or "_english"
		/// returns string.Empty.
		/// </summary>
		public string GetStringData(string colID)
		{
			string v = string.Empty;
			switch (colID)
			{
				case "_English": v = _English.ToString(); break;
				case "_Translation": v = _Translation.ToString(); break;
				case "_Spanish": v = _Spanish.ToString(); break;
				case "_Chinese": v = _Chinese.ToString(); break;
				case "_German": v = _German.ToString(); break;
				case "_Brazilian": v = _Brazilian.ToString(); break;
				case "_French": v = _French.ToString(); break;
				case "_Russian": v = _Russian.ToString(); break;
				case "_Korean": v = _Korean.ToString(); break;
			}
			return v;
		}

		/// <summary>
		/// The output lists columns in index order, each as {name : value} followed by a space, so
		/// the string ends with a trailing space.
		/// </summary>
		public override string ToString()
		{
			string _ = string.Empty;
			_ += "{_English : " + _English.ToString() + "} ";
			_ += "{_Translation : " + _Translation.ToString() + "} ";
			_ += "{_Spanish : " + _Spanish.ToString() + "} ";
			_ += "{_Chinese : " + _Chinese.ToString() + "} ";
			_ += "{_German : " + _German.ToString() + "} ";
			_ += "{_Brazilian : " + _Brazilian.ToString() + "} ";
			_ += "{_French : " + _French.ToString() + "} ";
			_ += "{_Russian : " + _Russian.ToString() + "} ";
			_ += "{_Korean : " + _Korean.ToString() + "} ";

			return _;
		}

	}
}
