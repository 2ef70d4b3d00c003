/// <summary>
/// Holds one integer constant, NotEnding, whose value is zero.
/// </summary>
public static class EndingState
{
	public const int NotEnding = 0;
}
