// Stand-in for the maker's Omnitreport reporting service: not available here, so the game never runs in its test environment.
public class Omnitreport
{
	public static Omnitreport controlInstance = new Omnitreport();

	public bool isUsingTestEnvironment()
	{
		return false;
	}
}
