/*
 * Component holding serialized UnlockNameDBRow entries; its rowIds enum has no members.
 */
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
	}
}
