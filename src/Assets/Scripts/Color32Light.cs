/// <summary>
/// Serializable plain class holding four public byte fields, r, g, b and a, with no behaviour.
/// </summary>
[System.Serializable]
public class Color32Light
{
	public byte r;
	public byte g;
	public byte b;
	public byte a;
}
