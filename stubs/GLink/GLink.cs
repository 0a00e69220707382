// Stands in for the community SDK's GLink entry point. No community app or page can open here, so
// executeHome does nothing. (The SDK's IGLink interface is in src/DataIndexEnum.cs, which this
// assembly cannot name.)
public class GLink
{
	private static readonly GLink s_Instance = new GLink();

	public static GLink sharedInstance()
	{
		return s_Instance;
	}

	public void executeHome()
	{
	}
}
