/*
 * Component holding serialized DialogueNameDBRow entries; its rowIds enum has no members.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public class DialogueNameDB : MonoBehaviour
	{
		public enum rowIds
		{
		}

		public List<DialogueNameDBRow> Rows = new List<DialogueNameDBRow>();
	}
}
