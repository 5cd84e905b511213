// Stand-in for the Unity engine (4.x API): the application, log, saved preferences, input, screen,
// time, randomness and WWW, which does real HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;

		// platform and isEditor are the host's to set.
		public static RuntimePlatform platform { get; set; }
		public static bool isEditor { get; set; }
		public static string dataPath { get { return Host.root + "/App.app/Data"; } }
		public static string persistentDataPath { get { return Host.root + "/Documents"; } }
		public static void OpenURL(string url) { Host.opened.Add(url); }
		public static void Quit() { Host.quit = true; }
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
	}

	public static class Debug
	{
		public static void Log(object message) { Log(LogType.Log, message); }
		public static void LogWarning(object message) { Log(LogType.Warning, message); }
		/// <summary>
		/// A message goes only to the registered callback and is dropped when none is set, whereas
		/// Unity also writes every Debug.Log call to its console and log file.
		/// </summary>
		internal static void Log(LogType type, object message, string stackTrace = "")
		{
			if (Application.logCallback != null) Application.logCallback(message == null ? "Null" : message.ToString(), stackTrace, type);
		}
	}

	// Kept in a file under persistentDataPath, written on Save and when the app ends.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		static string file { get { return Application.persistentDataPath + "/PlayerPrefs.json"; } }

		public static int GetInt(string key) { string v; return prefs.TryGetValue(key, out v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : 0; }
		public static void SetInt(string key, int value) { prefs[key] = "i" + value; }
		public static string GetString(string key, string defaultValue) { string v; return prefs.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(1) : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = "s" + value; }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(prefs)); }
		internal static void Load()
		{
			prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
		}
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return key == Host.key; }
	}

	// The host sets the size.
	public static class Screen
	{
		public static int width = 800, height = 1280;
	}

	// Advances by a fixed step each frame.
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return 0.05f; } }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return min < max ? random.Next(min, max) : min; }
	}

	public sealed class WaitForSeconds
	{
		internal float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// A GET, or a form POST, that runs beside the frames; a file:// url is read at once.
	public sealed class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		Task task = Task.CompletedTask;
		byte[] data = new byte[0];
		string mError;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (url.StartsWith("file://"))
			{
				try { data = File.ReadAllBytes(url.Substring(7)); }
				catch (Exception e) { mError = e.Message; }
			}
			else task = Fetch(form);
		}

		async Task Fetch(WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				data = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) mError = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { mError = e.Message; }
		}

		public string url { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? mError : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return Texture2D.Decode(bytes); } }
	}
}
