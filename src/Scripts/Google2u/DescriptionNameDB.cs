/*
 * Component holding a serialized list of DescriptionNameDBRow entries; rowIds is empty.
 */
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
	}
}
