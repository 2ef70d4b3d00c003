/*
 * Component holding a serialized list of StatusEffectNameDBRow entries; rowIds is empty.
 */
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
	}
}
