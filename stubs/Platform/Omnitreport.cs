public class Omnitreport
{
	public static Omnitreport controlInstance = new Omnitreport();

	public bool isUsingTestEnvironment()
	{
		return false;
	}
}
