/*
 * Stand-in for the engine's Application (level loading, Quit, OpenURL printed, the platform of this
 * machine), Time, Debug (printed), PlayerPrefs (kept in a file), Resources (registered prefabs,
 * else text files in Resources/ beside the program) and TextAsset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		IPhonePlayer,
		LinuxPlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			// Fixed at LinuxPlayer in this stub whatever the machine, unlike Unity, which reports
			// the platform the player actually runs on.
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static int loadedLevel
		{
			get { return Engine.loadedLevel; }
		}

		public static string loadedLevelName
		{
			get { return Engine.loadedLevelName; }
		}

		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Engine.buildOrder.Count)
			{
				LoadLevel(Engine.buildOrder[index]);
			}
			else
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			}
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingOperation = new AsyncOperation();
			LoadLevel(name);
			return Engine.pendingOperation;
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			// Only logs the address in this stub, where Unity opens it in the system browser.
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Time
	{
		internal const float fixedDeltaTime = 0.02f;
		internal static float fixedAccumulator;
		static float mTimeScale = 1f;
		static float levelLoadTime;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		public static float timeScale
		{
			get { return mTimeScale; }
			set { mTimeScale = value; }
		}

		public static float timeSinceLevelLoad
		{
			get { return time - levelLoadTime; }
		}

		internal static void BeginFrame(float seconds)
		{
			frameCount++;
			// Real time here advances only by the seconds the host steps, unlike Unity, which
			// reads the wall clock.
			realtimeSinceStartup += seconds;
			deltaTime = seconds * mTimeScale;
			time += deltaTime;
		}

		internal static void LevelLoaded()
		{
			levelLoadTime = time;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = levelLoadTime = fixedAccumulator = 0f;
			frameCount = 0;
			mTimeScale = 1f;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Out.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Out.WriteLine("Error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		internal static void Reset()
		{
			values = null;
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3)
							{
								continue;
							}
							string key = Unescape(parts[1]);
							if (parts[0] == "int")
							{
								values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
							}
							else if (parts[0] == "float")
							{
								values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
							}
							else
							{
								values[key] = Unescape(parts[2]);
							}
						}
					}
				}
				return values;
			}
		}

		static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string kind = pair.Value is int ? "int" : (pair.Value is float ? "float" : "string");
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
				text.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(value).Append('\n');
			}
			File.WriteAllText(file, text.ToString());
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		}

		static string Unescape(string s)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					text.Append(s[i] == 't' ? '\t' : (s[i] == 'n' ? '\n' : s[i]));
				}
				else
				{
					text.Append(s[i]);
				}
			}
			return text.ToString();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Every set rewrites the file at once, where Unity keeps changes in memory until Save
			// or quit.
			Save();
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
			{
				Save();
			}
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject prefab;
			if (Engine.resources.TryGetValue(path, out prefab))
			{
				return prefab;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file))
			{
				TextAsset asset = new TextAsset();
				asset.name = path;
				asset.text = File.ReadAllText(file);
				return asset;
			}
			return null;
		}

		/// <summary>
		/// Does nothing and returns nothing in this stub, unlike Unity, which frees unreferenced
		/// assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
		}
	}
}
