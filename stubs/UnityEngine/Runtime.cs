// Stand-in for the Unity engine's runtime services (Time, Input, Application, PlayerPrefs,
// Resources, Screen, Debug, WaitForSeconds and the script attributes), with only the members the
// game's scripts and the example call. Host sets what the engine would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1;

		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Host.time; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static bool touched;
		internal static Vector3 touchPosition;
		internal static KeyCode key;

		public static Vector3 mousePosition { get { return touchPosition; } }

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && touched;
		}

		public static bool GetKeyDown(KeyCode code)
		{
			return code == key;
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get; internal set; }

		public static void LoadLevel(string name)
		{
			Host.pendingLevel = name;
		}

		public static void Quit()
		{
			Host.QuitCalled = true;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object asset;
			return Host.resources.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Host.Errors.Add(message.ToString());
			Console.WriteLine("Error: " + message);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is dropped, so AddComponent here never adds the required component, as Unity
		/// does.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
