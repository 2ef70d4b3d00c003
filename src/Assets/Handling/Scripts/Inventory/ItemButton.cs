/// <summary>
/// Plain data holder pairing a button name with a slot number.
/// </summary>
public class ItemButton
{
	public string buttonName;

	public int slotNum;
}
