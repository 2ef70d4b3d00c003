using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public class UnlockNameDB : MonoBehaviour
	{
		public enum rowIds
		{
		}

		public List<UnlockNameDBRow> Rows = new List<UnlockNameDBRow>();

		public UnlockNameDBRow GetRow(rowIds in_RowID)
		{
			return Rows[(int)in_RowID];
		}

		public UnlockNameDBRow GetRow(string in_RowString)
		{
			return Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
	}
}
