// The stand-in's own host side, not engine API: launches the app, runs its frames, and passes on
// what the device and the player do (a key, a tap) and what the app shows (its log, its GUI).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, rate;
		}

		public static string root;
		public static bool quit;
		public static List<string> opened = new List<string>();
		// What the last OnGUI drew, with its place.
		public static List<(Rect place, string text)> drawn = new List<(Rect, string)>();
		internal static KeyCode key;
		internal static Vector3? tap;
		internal static List<Object> doomed = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Action> answers = new List<Action>();

		// A new launch on the device whose files are under folder: every object of the last one goes,
		// the time starts at 0 and PlayerPrefs are read again.
		public static void Launch(string folder)
		{
			if (root != null) PlayerPrefs.Save();
			foreach (GameObject o in GameObject.all.ToArray()) if (o) o.Remove();
			doomed.Clear(); routines.Clear(); invokes.Clear(); answers.Clear(); opened.Clear(); drawn.Clear();
			quit = false;
			Time.time = 0;
			root = folder;
			Directory.CreateDirectory(Application.dataPath);
			Directory.CreateDirectory(Application.persistentDataPath);
			PlayerPrefs.Load();
		}

		public static void Press(KeyCode k) { key = k; }
		public static void Tap(float x, float y) { tap = new Vector3(x, y, 0); }
		// A plugin's answer, delivered at the start of the next frame.
		public static void Later(Action answer) { answers.Add(answer); }

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			List<Action> now = answers;
			answers = new List<Action>();
			foreach (Action a in now) Guard(a);
			MonoBehaviour[] scripts = GameObject.all.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour s in scripts) if (Live(s) && !s.started) { s.started = true; s.Call("Start"); }
			foreach (MonoBehaviour s in scripts) if (Live(s)) s.Call("Update");
			foreach (Coroutine c in routines.ToArray()) if (!c.done && Ready(c.routine.Current)) Step(c);
			routines.RemoveAll(c => c.done);
			foreach (Invocation i in invokes.ToArray())
			{
				if (Time.time < i.at - 0.001f) continue;
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				i.owner.Call(i.method);
			}
			foreach (MonoBehaviour s in scripts) if (Live(s)) s.Call("LateUpdate");
			drawn.Clear();
			foreach (MonoBehaviour s in scripts) if (Live(s)) s.Call("OnGUI");
			foreach (GameObject o in GameObject.all.ToArray())
				foreach (Renderer r in o.components.OfType<Renderer>().ToArray())
					if (r.visible != (r.enabled && o.activeInHierarchy))
					{
						r.visible = !r.visible;
						o.SendMessage(r.visible ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
					}
			foreach (Object o in doomed.ToArray()) if (o) o.Remove();
			doomed.Clear();
			key = KeyCode.None;
			tap = null;
		}

		// Frames for this much game time.
		public static void Run(float seconds)
		{
			for (float end = Time.time + seconds - 0.001f; Time.time < end;) Frame();
		}

		// Frames, at most for ten seconds of real time, until done.
		public static bool Until(Func<bool> done)
		{
			for (Stopwatch w = Stopwatch.StartNew(); !done(); Thread.Sleep(2))
			{
				if (w.ElapsedMilliseconds > 10000) return false;
				Frame();
			}
			return true;
		}

		static bool Live(MonoBehaviour s) { return !s.destroyed && s.enabled && s.gameObject.activeInHierarchy; }

		static bool Ready(object wait)
		{
			if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait).until - 0.001f;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			return true;
		}

		internal static void Step(Coroutine c)
		{
			c.done = true;
			Guard(() => c.done = !c.routine.MoveNext());
		}

		// An exception in a script is logged and the frame goes on, as in the engine.
		internal static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				if (e.InnerException != null) e = e.InnerException;
				Debug.Log(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace);
			}
		}
	}
}
