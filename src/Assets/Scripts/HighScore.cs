/// <summary>
/// An empty serializable type with no fields, so it holds no data.
/// </summary>
[System.Serializable]
public class HighScore
{
}
