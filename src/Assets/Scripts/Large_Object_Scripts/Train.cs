/// <summary>
/// A mine cart whose speed is raised to 10, set after the base Awake so it replaces the default of
/// 6.
/// </summary>
public class Train : MineCart
{
	protected override void Awake()
	{
		base.Awake();
		speed = 10f;
	}
}
