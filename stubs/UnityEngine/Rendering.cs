// Stand-in for the Unity engine (4.x API): renderers, cameras, textures, text and the immediate GUI.
// Camera.Render is a blank renderer; images are decoded and encoded for real.
using System;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		internal bool visible;
		Material[] mMaterials;
		public Material material { get { return materials[0]; } }
		public Material[] materials { get { return mMaterials ?? (mMaterials = new[] { new Material() }); } }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Collider : Component { public bool enabled = true; }
	public class Collision { public Collider collider; }

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000;
		public bool orthographic;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get { return GameObject.all.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}

		// Blank: the target is cleared and nothing is drawn on it.
		public void Render() { if (targetTexture) Array.Clear(targetTexture.pixels, 0, targetTexture.pixels.Length); }

		// The orthographic projection, in pixels from the screen's bottom left.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float w = rect.width * Screen.width, h = rect.height * Screen.height, ppu = h / (2 * orthographicSize);
			Vector3 c = transform.position;
			return new Vector3(rect.x * Screen.width + w / 2 + (p.x - c.x) * ppu, rect.y * Screen.height + h / 2 + (p.y - c.y) * ppu, p.z - c.z);
		}
	}

	public class Texture : Object
	{
		internal int width, height;
		internal byte[] pixels;
		internal Texture(int width, int height) { this.width = width; this.height = height; pixels = new byte[width * height * 4]; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : base(width, height) { }

		// Copies from RenderTexture.active.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Texture from = RenderTexture.active;
			for (int y = 0; y < (int)source.height; ++y)
				Buffer.BlockCopy(from.pixels, (((int)source.y + y) * from.width + (int)source.x) * 4,
					pixels, ((destY + y) * width + destX) * 4, (int)source.width * 4);
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}

		// PNG or JPEG; null when the bytes are no image.
		internal static Texture2D Decode(byte[] data)
		{
			try
			{
				ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				return new Texture2D(image.Width, image.Height) { pixels = image.Data };
			}
			catch (Exception) { return null; }
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) : base(width, height) { }
	}

	public class TextMesh : Component { public string text; }
	public class Font : Object { }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), onNormal = new GUIStyleState();
		public Font font;
		public int fontSize;
	}

	// What OnGUI draws is kept for the host; a button is true in the frame of a tap inside it.
	public static class GUI
	{
		public static void Label(Rect position, string text) { Host.drawn.Add((position, text)); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Label(position, "[" + text + "]");
			Vector3? t = Host.tap;
			return t != null && t.Value.x >= position.x && t.Value.x < position.x + position.width
				&& t.Value.y >= position.y && t.Value.y < position.y + position.height;
		}
	}

	// Loads <dataPath>/Resources/<path>.png; null where there is none.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Application.dataPath + "/Resources/" + path + ".png";
			return File.Exists(file) ? Texture2D.Decode(File.ReadAllBytes(file)) : null;
		}
	}
}
