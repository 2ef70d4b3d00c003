/// <summary>
/// Static holder of a single integer constant named Tr.
/// </summary>
public static class HitBoxMode
{
	public const int Tr = 1;
}
