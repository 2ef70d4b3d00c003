using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public class ObjectNameDB : MonoBehaviour
	{
		public enum rowIds
		{
		}

		public List<ObjectNameDBRow> Rows = new List<ObjectNameDBRow>();

		public ObjectNameDBRow GetRow(rowIds in_RowID)
		{
			return Rows[(int)in_RowID];
		}

		public ObjectNameDBRow GetRow(string in_RowString)
		{
			return Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
	}
}
