// Stand-in for Rewired's InputAction: an action of the input manager, by name and category.
namespace Rewired
{
	public class InputAction
	{
		public int id;

		public string name;

		public int categoryId;

		public string positiveDescriptiveName;

		public string negativeDescriptiveName;

		public InputAction(int id, string name, int categoryId)
		{
			this.id = id;
			this.name = name;
			this.categoryId = categoryId;
			// Descriptive names copy the name here; Rewired takes them from the action set up in
			// its editor.
			positiveDescriptiveName = name;
			negativeDescriptiveName = string.Empty;
		}
	}
}
