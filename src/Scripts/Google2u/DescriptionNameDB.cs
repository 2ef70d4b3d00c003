using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public class DescriptionNameDB : MonoBehaviour
	{
		public enum rowIds
		{
		}

		public List<DescriptionNameDBRow> Rows = new List<DescriptionNameDBRow>();

		public DescriptionNameDBRow GetRow(rowIds in_RowID)
		{
			return Rows[(int)in_RowID];
		}

		public DescriptionNameDBRow GetRow(string in_RowString)
		{
			return Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
	}
}
