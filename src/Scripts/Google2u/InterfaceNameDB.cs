/*
 * Component holding serialized InterfaceNameDBRow entries; its rowIds enum has no members.
 */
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
	}
}
