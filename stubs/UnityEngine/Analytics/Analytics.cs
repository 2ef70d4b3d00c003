// Stand-in for Unity's UnityEngine.Analytics.Analytics: analytics are not available; events are not sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/// <summary>
		/// Sends nothing and returns void; Unity's returns an AnalyticsResult.
		/// </summary>
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
		}
	}
}
