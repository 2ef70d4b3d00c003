/*
 * Component holding serialized ItemNameDBRow entries; its rowIds enum has no members.
 */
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
	}
}
