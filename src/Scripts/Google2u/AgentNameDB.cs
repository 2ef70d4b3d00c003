/*
 * Component holding serialized AgentNameDBRow entries; its rowIds enum has no members.
 */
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
	}
}
