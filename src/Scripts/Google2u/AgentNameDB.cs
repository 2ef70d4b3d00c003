using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public class AgentNameDB : MonoBehaviour
	{
		public enum rowIds
		{
		}

		public List<AgentNameDBRow> Rows = new List<AgentNameDBRow>();

		public AgentNameDBRow GetRow(rowIds in_RowID)
		{
			return Rows[(int)in_RowID];
		}

		public AgentNameDBRow GetRow(string in_RowString)
		{
			return Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
	}
}
