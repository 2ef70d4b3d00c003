/*
 * Joins the credit lines with newlines. An empty list gives an empty string.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreditsList : MonoBehaviour
{
	public List<string> credits = new List<string>();

	public string GetCreditsList()
	{
		return string.Join("\n", credits.ToArray());
	}
}
