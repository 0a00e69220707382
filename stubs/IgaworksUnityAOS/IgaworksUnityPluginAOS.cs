// Stands in for the IGAWorks Android plugin (Adbrix analytics). Nothing is sent or recorded here.
namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public static class Adbrix
		{
			public static void buy(string productName)
			{
			}

			public static void firstTimeExperience(string activityName)
			{
			}

			public static void retention(string activityName)
			{
			}
		}
	}
}
