using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public class ItemNameDB : MonoBehaviour
	{
		public enum rowIds
		{
		}

		public List<ItemNameDBRow> Rows = new List<ItemNameDBRow>();

		public ItemNameDBRow GetRow(rowIds in_RowID)
		{
			return Rows[(int)in_RowID];
		}

		public ItemNameDBRow GetRow(string in_RowString)
		{
			return Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
	}
}
