// Stand-in for the game's mailing-list sign-up, which sends the address to the maker's web service: not available here, so signing up fails as with no network.
using UnityEngine;

public class MailingList : MonoBehaviour
{
	public void SignUp()
	{
		Debug.LogError("MailingList: could not sign up (no network).");
	}
}
