// Stand-in for Unity's camera, lights, materials, textures, sprites, gradients, animator, audio source and colliders (values held, nothing drawn or played).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (var g in Engine.objects)
					if (g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.isEnabled)
					{
						// Without a camera tagged MainCamera this falls back to the first enabled
						// camera, while Unity returns null.
						if (g.tag == "MainCamera") return c;
						any ??= c;
					}
				return any;
			}
		}
		/// <summary>
		/// Both conversions return the point unchanged instead of projecting it through the camera
		/// as Unity does.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object { }

	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a new shader here, while Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
		public void SetColor(string name, Color value) => colors[name] = value;
		public Texture mainTexture;
	}

	public static class RenderSettings
	{
		public static Color ambientSkyColor;
		public static Material skybox;
		static RenderSettings() => Reset();
		internal static void Reset() { ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1); skybox = new Material { name = "Default-Skybox" }; }
	}

	public enum TextureFormat { RGB24 }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		static readonly byte[] blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC");
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
		internal static byte[] BlankPng() => (byte[])blank.Clone();
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		/// <summary>
		/// The same fixed PNG bytes come back whatever was read, while Unity encodes the texture's
		/// pixels.
		/// </summary>
		public byte[] EncodeToPNG() => BlankPng();
	}

	public struct GradientColorKey
	{
		internal Color color;
		internal float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		internal float alpha, time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	[Serializable]
	public class Gradient
	{
		GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
		GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }

		public Color Evaluate(float time)
		{
			Color c = Pick(colorKeys.Length, i => colorKeys[i].time, i => colorKeys[i].color, time);
			c.a = Pick(alphaKeys.Length, i => alphaKeys[i].time, i => new Color(0, 0, 0, alphaKeys[i].alpha), time).a;
			return c;
		}

		static Color Pick(int n, Func<int, float> at, Func<int, Color> value, float t)
		{
			if (n == 0) return Color.white;
			if (t <= at(0)) return value(0);
			for (int i = 1; i < n; i++)
				if (t <= at(i)) return Color.Lerp(value(i - 1), value(i), (t - at(i - 1)) / Math.Max(at(i) - at(i - 1), 1e-6f));
			return value(n - 1);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) => name == state || name.EndsWith("." + state, StringComparison.Ordinal);
	}

	public class Animator : Behaviour
	{
		string state = "";
		public void Play(string stateName) => state = stateName;
		public readonly Dictionary<string, string> clipEndEvents = new Dictionary<string, string>();	// host-facing: trigger -> the event its clip ends with
		public void SetTrigger(string name)
		{
			// The trigger at once sends the end event mapped to it in clipEndEvents to every
			// component, with no animation run as in Unity.
			if (clipEndEvents.TryGetValue(name, out string message))
				foreach (Component c in gameObject.components.ToArray()) Engine.Send(c, message);
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public void Play() { }
		public void Stop() { }
	}
}
