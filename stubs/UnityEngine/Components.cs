// Stand-in for Unity's engine (not rebuilt): state-only components and assets (Animator, Animation, ParticleSystem, audio, renderers, sprites, materials, TextMesh, GUI, UI.Image/Text).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
		public float length => 1f;
		public bool IsName(string name) => state == name || (state != null && state.EndsWith("." + name));
	}

	/// <summary>Parameters and a current state name; each state "plays" for one second of game time per loop.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		float stateStart;
		void Enter(string s) { state = s; stateStart = Time.time; }
		public void SetInteger(string name, int value) { if (!(parameters.TryGetValue(name, out var v) && v is int i && i == value)) { parameters[name] = value; Enter(name + "=" + value); } }
		public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetTrigger(string name) => Enter(name);
		public void Play(string stateName) => Enter(stateName);
		public void Play(string stateName, int layer) => Enter(stateName);
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName); stateStart -= normalizedTime; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state, normalizedTime = Time.time - stateStart };
	}

	/// <summary>Play(name) makes isPlaying true for half a second of game time.</summary>
	public class Animation : Behaviour
	{
		internal const float ClipLength = 0.5f;
		float until = -1f;
		string clip = "";
		public bool isPlaying => Time.time < until;
		public bool Play() => Play(clip);
		public bool Play(string animation) { clip = animation ?? ""; until = Time.time + ClipLength; return true; }
		public bool IsPlaying(string name) => isPlaying && clip == name;
		public void Stop() { until = -1f; }
		public void Stop(string name) { if (clip == name) until = -1f; }
	}

	public class ParticleSystem : Component
	{
		internal float duration = 1f, startDelay, startLifetime = 1f;
		float playStart = -1f;
		bool playing;
		public bool loop { get; set; }
		public bool isPlaying => playing && (loop || Time.time < playStart + startDelay + duration + startLifetime);
		public void Play() { playing = true; playStart = Time.time; }
		public void Stop() { playing = false; }
		public MainModule main => new MainModule(this);

		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public float duration { get => ps.duration; set => ps.duration = value; }
			public bool loop { get => ps.loop; set => ps.loop = value; }
			public float startDelayMultiplier { get => ps.startDelay; set => ps.startDelay = value; }
			public float startLifetimeMultiplier { get => ps.startLifetime; set => ps.startLifetime = value; }
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		float until = -1f;
		bool paused;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool isPlaying => !paused && until >= 0 && (loop || Time.time < until);
		public void Play() { paused = false; until = Time.time + (clip != null ? clip.length : 0f); }
		public void Pause() { paused = true; }
		public void Stop() { paused = false; until = -1f; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
			new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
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
		Material shared, own;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material sharedMaterial { get => shared; set { shared = value; own = null; } }
		/// <summary>Reading gives this renderer its own copy of the shared material, as Unity does.</summary>
		public Material material
		{
			get => own ??= shared = new Material(shared) { name = (shared?.name ?? "Default") + " (Instance)" };
			set { own = shared = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public Color color { get; set; } = Color.white;
		public TextAnchor anchor { get; set; }
		public Font font { get; set; }
	}

	// ---- immediate-mode GUI: state only, draws nothing ----
	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
		public Texture2D background { get; set; }
	}
	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { name = other.name; fontSize = other.fontSize; alignment = other.alignment; fontStyle = other.fontStyle; } }
		public string name { get; set; } = "";
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
	}
	public class GUISkin : ScriptableObject
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);
		public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
		public GUIStyle GetStyle(string styleName) => styles.TryGetValue(styleName, out var s) ? s : styles[styleName] = new GUIStyle { name = styleName };
	}
	public static class GUI
	{
		static GUISkin skinSet;
		public static GUISkin skin { get => skinSet ??= new GUISkin(); set => skinSet = value; }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue) => value;
		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue, GUIStyle style) => value;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}
	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}
	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}
}
