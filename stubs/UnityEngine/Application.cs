// Stand-in for the Unity engine's Time, Application, Screen, Debug and SystemInfo. Settings such as the
// platform, language, data path and screen size are set by the start program (player/).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public const float Step = 0.02f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = Step;
		public static float maximumDeltaTime = 0.3333333f;
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// Every frame lasts exactly Step (0.02 s) times timeScale, and realtimeSinceStartup gains
		/// 0.02 s whatever the real clock does. In Unity, deltaTime is the measured frame time
		/// capped at maximumDeltaTime, and realtimeSinceStartup follows the wall clock.
		/// </summary>
		internal static void Advance()
		{
			deltaTime = Step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += Step;
		}
		internal static void Reset() { deltaTime = 0; time = 0; timeScale = 1; realtimeSinceStartup = 0; }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, LinuxPlayer = 13, FlashPlayer = 15
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return !Application.isLoadingLevel; } }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string persistentDataPath = "data";
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static bool isLoadingLevel { get; internal set; }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestLoad(name, true); return new AsyncOperation(); }
		public static void OpenURL(string url) { Engine.Out.WriteLine("OpenURL " + url); }
		public static void Quit() { Engine.Out.WriteLine("Quit"); Engine.quitRequested = true; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
	}

	public static class Debug
	{
		/// <summary>
		/// This is always false, where Unity returns true in the Editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Engine.Out.WriteLine(message); }
		public static void LogError(object message) { Engine.Out.WriteLine("Error: " + message); }
	}

	public static class SystemInfo
	{
		/// <summary>Derived from the machine: its id file where there is one, else its name.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				using (var sha = System.Security.Cryptography.SHA1.Create())
					return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(id))).Replace("-", "").ToLowerInvariant();
			}
		}
	}
}
