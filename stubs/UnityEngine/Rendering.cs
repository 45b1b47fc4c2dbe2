// Stand-in for Unity's rendering types, which draw nothing: renderers with materials and bounds,
// sprites, fonts, TextMesh, the orthographic Camera, and the quality, fog, screen and handheld settings.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The Camera maps points by orthographicSize against a fixed 1024 by 768 Screen even when
	/// orthographic is false, so a perspective camera gives other points and rays than in Unity.
	/// </summary>
	public class Material : Object
	{
		public Color color = Color.white;
		internal Vector2 textureOffset;
		public void SetTextureOffset(string propertyName, Vector2 offset) { textureOffset = offset; }
	}

	public class Sprite : Object { }
	public class Font : Object { public Material material; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;

		// A TextMesh is as wide as its longest line's characters x characterSize x scale.
		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				Vector3 scale = transform.lossyScale;
				// With no TextMesh the size is the scale alone, where Unity measures the mesh.
				if (text == null) return new Bounds(transform.position, scale);
				string[] lines = (text.text ?? "").Split('\n');
				int longest = 0;
				foreach (string line in lines) longest = Math.Max(longest, line.Length);
				return new Bounds(transform.position, new Vector3(longest * text.characterSize * Math.Abs(scale.x), lines.Length * text.characterSize * Math.Abs(scale.y), 0));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
		public Font font;
		public float characterSize = 1;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;

		float Unit { get { return orthographicSize / (Screen.height / 2f); } }

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward); }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - Screen.width / 2f) * Unit, p.y + (position.y - Screen.height / 2f) * Unit, p.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(Screen.width / 2f + (position.x - p.x) / Unit, Screen.height / 2f + (position.y - p.y) / Unit, position.z - p.z);
		}
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class RenderSettings
	{
		public static bool fog = true;
	}

	public static class QualitySettings
	{
		internal static int level = 1;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public static class Handheld
	{
		internal static bool activityIndicator;
		internal static int vibrations;
		public static void StartActivityIndicator() { activityIndicator = true; }
		public static void StopActivityIndicator() { activityIndicator = false; }
		public static void Vibrate() { vibrations++; }
	}
}
