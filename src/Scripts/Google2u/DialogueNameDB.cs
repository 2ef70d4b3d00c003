using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public class DialogueNameDB : MonoBehaviour
	{
		public enum rowIds
		{
		}

		public List<DialogueNameDBRow> Rows = new List<DialogueNameDBRow>();

		public DialogueNameDBRow GetRow(rowIds in_RowID)
		{
			return Rows[(int)in_RowID];
		}

		public DialogueNameDBRow GetRow(string in_RowString)
		{
			return Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
	}
}
