using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The device the tests run the app on: a fresh install, the app's log, a tap, a server on this machine.
static class Device
{
	public static List<string> log = new List<string>();

	public static void Install(RuntimePlatform platform = RuntimePlatform.Android, int width = 800, int height = 1280)
	{
		Application.platform = platform;
		Application.isEditor = false;
		Screen.width = width;
		Screen.height = height;
		Host.Launch(Directory.CreateTempSubdirectory().FullName);
		log.Clear();
		Application.RegisterLogCallback((condition, stackTrace, type) => log.Add(condition));
	}

	// The app's main screen, as the start builds it.
	public static void Start()
	{
		App.Load().SetActive(true);
		Host.Frame();
	}

	public static GameObject Get(string name) { return App.objects[name]; }
	public static T Get<T>(string name) where T : Component { return App.objects[name].GetComponent<T>(); }
	public static void Send(this GameObject o, string method) { o.SendMessage(method, null, SendMessageOptions.RequireReceiver); }
	public static bool Failed() { return log.Any(l => l.Contains("Exception")); }

	// A scene of its own, inactive until the test activates it.
	public static GameObject Scene() { GameObject s = new GameObject("Scene"); s.SetActive(false); return s; }
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent.transform;
		return o;
	}

	// Taps the middle of what OnGUI last drew with that text, for one frame, and the next frame shows
	// what the tap changed.
	public static void Tap(string text)
	{
		Rect r = Host.drawn.First(d => d.text == text).place;
		Host.Tap(r.x + r.width / 2, r.y + r.height / 2);
		Host.Frame();
		Host.Frame();
	}

	public static (int, int) PngSize(byte[] png)
	{
		Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(png, 1, 3));
		return (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
	}

	// A server on 127.0.0.1 that gives each request the answer; its url.
	public static string Serve(Func<HttpListenerRequest, byte[]> answer, int status = 200)
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		Task.Run(async () => {
			while (true)
			{
				HttpListenerContext c = await server.GetContextAsync();
				byte[] body = answer(c.Request);
				c.Response.StatusCode = status;
				c.Response.OutputStream.Write(body);
				c.Response.Close();
			}
		});
		return url;
	}
}

// Takes what the scripts send it.
class Receiver : MonoBehaviour
{
	public List<string> got = new List<string>();
	void A(object o) { got.Add("A " + ((UnityEngine.Object)o).name); }
	void B(object o) { got.Add("B " + ((UnityEngine.Object)o).name); }
	void C(object o) { got.Add("C " + ((UnityEngine.Object)o).name); }
}
