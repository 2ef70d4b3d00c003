/*
 * Component holding serialized ObjectNameDBRow entries; its rowIds enum has no members.
 */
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
	}
}
