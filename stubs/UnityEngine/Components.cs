// Stand-in for Unity's engine (not rebuilt): state-only components and assets (Animator, Animation, ParticleSystem, audio, renderers, sprites, materials, TextMesh, GUI, UI.Image/Text).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }
	}

	/// <summary>Integer parameters; a change (or a trigger) enters a new state, which "plays" for one second of game time per loop.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
		float stateStart;
		public void SetInteger(string name, int value) { if (!(parameters.TryGetValue(name, out int i) && i == value)) { parameters[name] = value; stateStart = Time.time; } }
		public int GetInteger(string name) => parameters.TryGetValue(name, out int i) ? i : 0;
		public void SetTrigger(string name) => stateStart = Time.time;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { normalizedTime = Time.time - stateStart };
	}

	/// <summary>Play(name) makes isPlaying true for half a second of game time.</summary>
	public class Animation : Behaviour
	{
		float until = -1f;
		public bool isPlaying => Time.time < until;
		/// <summary>
		/// The name is ignored and true is always returned; Unity's Animation.Play returns false
		/// when no clip of that name can be played.
		/// </summary>
		public bool Play(string animation) { until = Time.time + 0.5f; return true; }
	}

	/// <summary>Its timings, read back; nothing is drawn, so Play has nothing to do.</summary>
	public class ParticleSystem : Component
	{
		internal float duration = 1f, startDelay, startLifetime = 1f;
		/// <summary>
		/// Always false here, whereas Unity's property reports the system's looping setting.
		/// </summary>
		public bool loop { get; }
		public void Play() { }
		public MainModule main => new MainModule(this);

		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public float duration => ps.duration;
			public float startDelayMultiplier => ps.startDelay;
			public float startLifetimeMultiplier => ps.startLifetime;
		}
	}

	public class AudioClip : Object { }

	/// <summary>Its settings, read back; there is no sound, so playing has nothing to do.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public void Play() { }
		public void Pause() { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
		/// <summary>
		/// Pivot and pixelsPerUnit are dropped here; Unity keeps both on the created sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
			new Sprite { rect = rect, name = texture != null ? texture.name : "" };
	}

	public class Material : Object
	{
		public Material(Material source)
		{
			if (source == null) return;
			name = source.name; renderQueue = source.renderQueue; color = source.color; mainTexture = source.mainTexture;
		}
		public int renderQueue { get; set; } = 2000;
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		public int sortingOrder { get; set; }
		public Material material { get; set; }
		/// <summary>
		/// Returns the material object itself and cannot be set; in Unity, reading material makes a
		/// per-renderer copy, while sharedMaterial is the shared, settable one.
		/// </summary>
		public Material sharedMaterial => material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public enum FontStyle { Normal, Bold }
	public enum TextAnchor { LowerCenter }

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
	}

	// ---- immediate-mode GUI: state only, draws nothing ----
	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}
	public class GUIStyle
	{
		public GUIStyleState normal { get; } = new GUIStyleState();
	}
	public class GUISkin : ScriptableObject
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);
		public GUIStyle GetStyle(string styleName) => styles.TryGetValue(styleName, out var s) ? s : styles[styleName] = new GUIStyle();
	}
	public static class GUI
	{
		static GUISkin skinSet;
		public static GUISkin skin { get => skinSet ??= new GUISkin(); set => skinSet = value; }
		public static void Label(Rect position, string text) { }
		/// <summary>
		/// Returns value unchanged; in Unity the returned value reflects the user dragging the
		/// scrollbar.
		/// </summary>
		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue, GUIStyle style) => value;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { }
	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}
	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}
}
