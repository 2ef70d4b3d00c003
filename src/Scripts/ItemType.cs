/// <summary>
/// Holds one integer constant, Other, whose value is zero.
/// </summary>
public static class ItemType
{
	public const int Other = 0;
}
