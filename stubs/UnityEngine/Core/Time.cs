// Stand-in for the Unity engine: UnityEngine.Time, the clock the player loop advances each frame.
using System.Diagnostics;

namespace UnityEngine
{
	public class Time
	{
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();

		internal static float s_Time;
		internal static float s_DeltaTime;
		internal static float s_UnscaledDeltaTime;
		internal static float s_SmoothDeltaTime;
		internal static int s_FrameCount;

		public static float timeScale = 1f;

		public static float time
		{
			get { return s_Time; }
		}

		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return s_UnscaledDeltaTime; }
		}

		public static float smoothDeltaTime
		{
			get { return s_SmoothDeltaTime; }
		}

		public static int frameCount
		{
			get { return s_FrameCount; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_Clock.Elapsed.TotalSeconds; }
		}

		// one step of the clock, called by the player loop at the start of a frame
		internal static void Advance(float unscaledDelta)
		{
			s_UnscaledDeltaTime = unscaledDelta;
			s_DeltaTime = unscaledDelta * timeScale;
			s_Time += s_DeltaTime;
			s_SmoothDeltaTime = s_FrameCount == 0 ? s_DeltaTime : s_SmoothDeltaTime + (s_DeltaTime - s_SmoothDeltaTime) * 0.2f;
			s_FrameCount++;
		}
	}
}
