/// <summary>
/// A serializable pair of strings, myColor and myEffect.
/// </summary>
[System.Serializable]
public class SyringeReference
{
	public string myColor;
	public string myEffect;
}
