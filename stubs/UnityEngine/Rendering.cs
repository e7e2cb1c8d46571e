// Stand-in for the Unity engine: rendering, particle, audio and GUI data. Nothing is drawn or heard;
// the state is kept so the game and the tests can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum TextAnchor { UpperLeft, UpperCenter, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { }
	public enum TextAlignment { }

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object {
	}

	public class Material : Object {
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Font : Object {
		public Material material;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material shared;
		bool ownMaterial;
		public Material sharedMaterial { get { return shared; } set { shared = value; ownMaterial = false; } }
		// As in Unity, the first read gives this renderer its own copy of the shared material (or a new one).
		public Material material {
			get {
				if (shared == null) { shared = new Material { name = "Default-Material (Instance)" }; ownMaterial = true; }
				if (!ownMaterial) { shared = new Material(shared) { name = shared.name + " (Instance)" }; ownMaterial = true; }
				return shared;
			}
			set { shared = value; ownMaterial = false; }
		}
		internal override void OnCloned() { ownMaterial = false; }
	}
	public class MeshRenderer : Renderer { }

	public class TextMesh : Component {
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer {
		public float startWidth = 1, endWidth = 1;
		public Color startColor = Color.white, endColor = Color.white;
		public Vector3[] positions = new Vector3[2];
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetPosition(int index, Vector3 position) {
			if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			positions[index] = position;
		}
	}

	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		// The enabled camera tagged "MainCamera" on an active object.
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		// Half height of the view at distance z from the camera.
		float HalfHeight(float z) { return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		// Screen pixels (0,0 bottom-left), z = distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float k = 2 * HalfHeight(p.z) / Screen.height;
			Vector3 local = new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float k = 2 * HalfHeight(local.z) / Screen.height;
			return k == 0 ? Vector3.zero : new Vector3(local.x / k + Screen.width / 2f, local.y / k + Screen.height / 2f, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}

	// Plays for duration seconds (scaled time), forever with loop. Simulate(t) restarts, fast-forwards and pauses.
	public class ParticleSystem : Component {
		public bool loop = true;
		public bool playOnAwake = true;
		public float duration = 5;
		public float startSize = 1, playbackSpeed = 1;
		public Color startColor = Color.white;
		public float emissionRate = 10;
		public float time;
		bool playing, paused;

		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing && !paused; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { Each(withChildren, p => { if (p.isStopped) p.time = 0; p.playing = true; p.paused = false; }); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { Each(withChildren, p => { p.playing = p.paused = false; p.time = 0; }); }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { Each(withChildren, p => { if (p.playing) { p.playing = false; p.paused = true; } }); }
		public void Simulate(float t) { Simulate(t, true, true); }
		public void Simulate(float t, bool withChildren, bool restart) {
			Each(withChildren, p => { p.time = (restart ? 0 : p.time) + t; p.playing = false; p.paused = true; });
		}

		void Each(bool withChildren, Action<ParticleSystem> act) {
			if (!withChildren) { act(this); return; }
			foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true)) act(p);
		}
		internal override void EngineAwake() { if (playOnAwake) { playing = true; time = 0; } }
		internal override void EngineTick() {
			if (!playing) return;
			time += Time.deltaTime * playbackSpeed;
			if (!loop && time >= duration) { playing = false; time = 0; }
		}
	}

	public class AudioClip : Object {
		public float length = 1;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Plays in real time (not scaled); a played clip is recorded in Host.Sounds unless muted or silent.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, mute;
		public bool playOnAwake = true;
		public float volume = 1, pitch = 1;
		public float time;
		bool playing;
		public bool isPlaying { get { return playing; } }

		public void Play() {
			if (clip == null) return;
			playing = true; time = 0;
			Record(clip, volume);
		}
		public void Stop() { playing = false; time = 0; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) Record(clip, volume * volumeScale); }
		void Record(AudioClip c, float v) { if (!mute && v > 0 && enabled) Host.Sounds.Add(c.name); }

		internal override void EngineAwake() { if (playOnAwake && enabled) Play(); }
		internal override void EngineTick() {
			if (!playing || clip == null) return;
			time += Time.fixedDeltaTime * pitch;
			if (time >= clip.length) { if (loop) time -= clip.length; else { playing = false; time = 0; } }
		}
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), focused = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState();
		public GUIStyle() { }
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public sealed class GUISettings {
		public Color cursorColor = Color.white;
	}

	public class GUISkin : Object {
		public GUISettings settings = new GUISettings();
		public GUIStyle box = new GUIStyle { name = "box" }, button = new GUIStyle { name = "button" }, label = new GUIStyle { name = "label" };
		public GUIStyle textField = new GUIStyle { name = "textfield" }, textArea = new GUIStyle { name = "textarea" }, window = new GUIStyle { name = "window" };
		public GUIStyle[] customStyles = new GUIStyle[0];
		// Built-in styles by name (case-insensitive), then the custom ones; an unknown name logs an error.
		public GUIStyle GetStyle(string styleName) {
			GUIStyle s = FindStyle(styleName);
			if (s == null) { Debug.LogError("Unable to find style '" + styleName + "' in skin '" + name + "'"); return GUIStyle.none; }
			return s;
		}
		public GUIStyle FindStyle(string styleName) {
			foreach (GUIStyle s in new[] { box, button, label, textField, textArea, window }) if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			foreach (GUIStyle s in customStyles) if (s != null && s.name == styleName) return s;
			return null;
		}
	}

	// Immediate-mode GUI: nothing is drawn; buttons are never pressed (Host.Click presses the game's buttons).
	public static class GUI {
		static GUISkin skinSet, skinDefault;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin { get { return skinSet ?? (skinDefault ?? (skinDefault = new GUISkin { name = "GameSkin" })); } set { skinSet = value; } }
		internal static void Reset() { skinSet = null; skinDefault = null; matrix = Matrix4x4.identity; }

		public static string TextField(Rect position, string text, int maxLength) { return TextField(position, text, maxLength, skin.textField); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) {
			text = text ?? "";
			foreach (char ch in Input.inputString) {
				if (ch == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
				else if (ch != '\n' && ch != '\r') text += ch;
			}
			return maxLength >= 0 && text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}
}
