using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public class InterfaceNameDB : MonoBehaviour
	{
		public enum rowIds
		{
		}

		public List<InterfaceNameDBRow> Rows = new List<InterfaceNameDBRow>();

		public InterfaceNameDBRow GetRow(rowIds in_RowID)
		{
			return Rows[(int)in_RowID];
		}

		public InterfaceNameDBRow GetRow(string in_RowString)
		{
			return Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
	}
}
