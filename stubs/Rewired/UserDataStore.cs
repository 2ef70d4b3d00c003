// Stand-in for Rewired's UserDataStore: the players' saved control settings; the maps here are the defaults, so there is nothing to load or save.
namespace Rewired
{
	public class UserDataStore
	{
		/// <summary>
		/// Empty, so nothing loads, where Rewired's data stores read saved maps.
		/// </summary>
		public void Load()
		{
		}

		public void Save()
		{
		}
	}
}
