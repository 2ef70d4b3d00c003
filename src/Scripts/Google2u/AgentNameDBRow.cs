namespace Google2u
{
	[System.Serializable]
	public class AgentNameDBRow : IGoogle2uRow
	{
		// column: _English
		public string _English;
		// column: _Spanish
		public string _Spanish;
		// column: _Chinese
		public string _Chinese;
		// column: _German
		public string _German;
		// column: _Brazilian
		public string _Brazilian;
		// column: _French
		public string _French;
		// column: _Russian
		public string _Russian;
		// column: _Korean
		public string _Korean;
	}
}
