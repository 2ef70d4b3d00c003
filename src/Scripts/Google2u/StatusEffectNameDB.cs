using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public class StatusEffectNameDB : MonoBehaviour
	{
		public enum rowIds
		{
		}

		public List<StatusEffectNameDBRow> Rows = new List<StatusEffectNameDBRow>();

		public StatusEffectNameDBRow GetRow(rowIds in_RowID)
		{
			return Rows[(int)in_RowID];
		}

		public StatusEffectNameDBRow GetRow(string in_RowString)
		{
			return Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
	}
}
