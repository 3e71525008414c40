// Stand-in for Unity's static services (Application, Resources, PlayerPrefs, Time, Random, Mathf,
// Screen, GUI, Debug): only the members the scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		/// <summary>
		/// This stub only logs the address, unlike Unity, which opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
	}

	public static class Resources
	{
		public static string strRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		internal static Dictionary<string, Object> dicCache = new Dictionary<string, Object>();

		// <path>.prefab gives a GameObject template, .csv/.txt a TextAsset, other files an AudioClip.
		public static Object Load(string path)
		{
			if (dicCache.ContainsKey(path)) return dicCache[path];
			string strDir = Path.Combine(strRoot, Path.GetDirectoryName(path));
			string strName = Path.GetFileName(path);
			string[] files = Directory.Exists(strDir) ? Directory.GetFiles(strDir, strName + ".*") : new string[0];
			if (files.Length == 0) return null;
			string ext = Path.GetExtension(files[0]);
			Object obj;
			if (ext == ".prefab")
				obj = Prefab.Parse(strName, File.ReadAllLines(files[0]));
			else if (ext == ".csv" || ext == ".txt")
				obj = new TextAsset { name = strName, text = File.ReadAllText(files[0]) };
			else
				obj = new AudioClip { name = strName };
			dicCache[path] = obj;
			return obj;
		}
		/// <summary>
		/// This stub does nothing, unlike Unity, which frees assets that are no longer referenced.
		/// Everything loaded stays in dicCache.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class PlayerPrefs
	{
		public static string strPath = "PlayerPrefs.txt";
		static Dictionary<string, string> dic;

		static Dictionary<string, string> Data
		{
			get
			{
				if (dic == null)
				{
					dic = new Dictionary<string, string>();
					if (File.Exists(strPath))
						foreach (string line in File.ReadAllLines(strPath))
						{
							int i = line.IndexOf('=');
							if (i > 0) dic[line.Substring(0, i)] = line.Substring(i + 1);
						}
				}
				return dic;
			}
		}
		/// <summary>Forgets what was read, so the next use reads the file again (a new start).</summary>
		public static void Reload() { dic = null; }

		public static void SetInt(string key, int value) { Data[key] = value.ToString(); }
		public static int GetInt(string key, int defaultValue)
		{
			int i;
			return Data.ContainsKey(key) && int.TryParse(Data[key], out i) ? i : defaultValue;
		}
		public static void SetString(string key, string value) { Data[key] = value; }
		public static string GetString(string key) { return Data.ContainsKey(key) ? Data[key] : string.Empty; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteAll() { Data.Clear(); }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Data) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(strPath, lines);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.fFrameTime; } }
	}

	public static class Random
	{
		/// <summary>Tests may set a fixed generator.</summary>
		public static System.Random rnd = new System.Random();
		public static int Range(int min, int max) { return rnd.Next(min, max); }
	}

	public static class Mathf
	{
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public static class Screen
	{
		public static int width = 640, height = 960;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class GUI
	{
		/// <summary>
		/// This stub draws no field and hands back the text unchanged, unlike Unity, which shows an
		/// editable field and returns what the user typed.
		/// </summary>
		public static string TextField(Rect position, string text) { return text; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}
}
