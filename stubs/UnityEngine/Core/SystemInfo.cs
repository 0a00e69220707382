// Stand-in for the Unity engine: UnityEngine.SystemInfo, fixed values of a plain Android phone.
namespace UnityEngine
{
	/// <summary>
	/// Reports fixed device values; only processorCount is real, and the unique identifier is a new
	/// GUID each run, unlike Unity, which keeps one per device.
	/// </summary>
	public enum DeviceType
	{
		Handheld = 1
	}

	public enum NPOTSupport
	{
		Full = 2
	}

	public sealed class SystemInfo
	{
		static string s_DeviceUniqueIdentifier;

		// one id for the machine, kept for the run
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_DeviceUniqueIdentifier == null)
					s_DeviceUniqueIdentifier = System.Guid.NewGuid().ToString("N");
				return s_DeviceUniqueIdentifier;
			}
		}

		public static string operatingSystem { get { return "Android OS 7.0 / API-24"; } }
		public static string deviceName { get { return "<unknown>"; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static string deviceModel { get { return "Generic Android"; } }
		public static string processorType { get { return "ARMv7 VFPv3 NEON"; } }
		public static int processorCount { get { return System.Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return 2048; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static string graphicsDeviceVendor { get { return "Unity Technologies"; } }
		public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
		public static int maxTextureSize { get { return 4096; } }
		public static NPOTSupport npotSupport { get { return NPOTSupport.Full; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static int supportedRenderTargetCount { get { return 1; } }
		public static bool supports3DTextures { get { return true; } }
		public static bool supportsComputeShaders { get { return false; } }
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsRenderToCubemap { get { return true; } }
		public static bool supportsShadows { get { return true; } }
		public static bool supportsStencil { get { return true; } }
		public static bool supportsSparseTextures { get { return false; } }
	}
}
