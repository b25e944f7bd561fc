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
						if (g.tag == "MainCamera") return c;
						any ??= c;
					}
				return any;
			}
		}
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
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		public static Shader Find(string name) => new Shader { name = name };
		public static int PropertyToID(string name) => ids.TryGetValue(name, out int id) ? id : ids[name] = ids.Count + 1;
	}

	public class Material : Object
	{
		readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();
		readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();
		public Shader shader;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Color GetColor(string name) => colors.TryGetValue(Shader.PropertyToID(name), out var c) ? c : Color.white;
		public void SetColor(string name, Color value) => colors[Shader.PropertyToID(name)] = value;
		public Texture GetTexture(int nameID) => textures.TryGetValue(nameID, out var t) ? t : null;
		public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
		public void SetTexture(int nameID, Texture value) => textures[nameID] = value;
	}

	public static class RenderSettings
	{
		public static Color ambientSkyColor;
		public static Material skybox;
		static RenderSettings() => Reset();
		internal static void Reset() { ambientSkyColor = new Color(0.212f, 0.227f, 0.259f); skybox = new Material { name = "Default-Skybox" }; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		static readonly byte[] blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC");
		internal byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		internal static byte[] BlankPng() => (byte[])blank.Clone();
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToPNG() => BlankPng();

		public bool LoadImage(byte[] bytes)
		{
			data = bytes;
			bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
			width = png ? bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19] : 8;
			height = png ? bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23] : 8;
			return png;
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha, time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	[Serializable]
	public class Gradient
	{
		public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
		public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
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
		internal readonly List<string> triggers = new List<string>();
		public void Play(string stateName) => state = stateName;
		public readonly Dictionary<string, string> clipEndEvents = new Dictionary<string, string>();	// host-facing: trigger -> the event its clip ends with
		public void SetTrigger(string name)
		{
			triggers.Add(name);
			if (clipEndEvents.TryGetValue(name, out string message))
				foreach (Component c in gameObject.components.ToArray()) Engine.Send(c, message);
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
}
