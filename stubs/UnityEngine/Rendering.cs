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

	public class Material : Object {
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Font : Object {
		public Material material;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material shared;
		bool ownMaterial;
		public Material sharedMaterial { get { return shared; } }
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

	// Only the positions are kept (nothing is drawn, so widths and colours are not).
	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[2];
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
		public void SetPosition(int index, Vector3 position) {
			if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			positions[index] = position;
		}
	}

	// Orthographic only, as every camera of the game's scenes is (the scenes still set orthographic).
	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5;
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

		// World units per screen pixel.
		float UnitsPerPixel() { return 2 * orthographicSize / Screen.height; }

		// Screen pixels (0,0 bottom-left), z = distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float k = UnitsPerPixel();
			Vector3 local = new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float k = UnitsPerPixel();
			return k == 0 ? Vector3.zero : new Vector3(local.x / k + Screen.width / 2f, local.y / k + Screen.height / 2f, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
		}
	}

	// Plays for duration seconds (scaled time), forever with loop. Simulate(t) restarts, fast-forwards and pauses.
	public class ParticleSystem : Component {
		public bool loop = true;
		public bool playOnAwake = true;
		public float duration = 5;
		public float startSize = 1;
		public Color startColor = Color.white;
		public float emissionRate = 10;
		public float time;
		bool playing, paused;

		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing && !paused; } }

		// Each acts on this system and the ones on its children.
		public void Play() { Each(p => { if (p.isStopped) p.time = 0; p.playing = true; p.paused = false; }); }
		public void Stop() { Each(p => { p.playing = p.paused = false; p.time = 0; }); }
		public void Pause() { Each(p => { if (p.playing) { p.playing = false; p.paused = true; } }); }
		public void Simulate(float t) { Each(p => { p.time = t; p.playing = false; p.paused = true; }); }

		void Each(Action<ParticleSystem> act) {
			foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true)) act(p);
		}
		internal override void EngineAwake() { if (playOnAwake) { playing = true; time = 0; } }
		internal override void EngineTick() {
			if (!playing) return;
			time += Time.deltaTime;
			if (!loop && time >= duration) { playing = false; time = 0; }
		}
	}

	public class AudioClip : Object {
		public float length = 1;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Plays on awake and in real time (not scaled); a played clip is recorded in Host.Sounds unless the
	// source is disabled.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float time;
		bool playing;
		public bool isPlaying { get { return playing; } }

		public void Play() {
			if (clip == null) return;
			playing = true; time = 0;
			Record(clip);
		}
		public void Stop() { playing = false; time = 0; }
		public void PlayOneShot(AudioClip clip) { if (clip != null) Record(clip); }
		void Record(AudioClip c) { if (enabled) Host.Sounds.Add(c.name); }

		internal override void EngineAwake() { if (enabled) Play(); }
		internal override void EngineTick() {
			if (!playing || clip == null) return;
			time += Time.fixedDeltaTime;
			if (time >= clip.length) { if (loop) time -= clip.length; else { playing = false; time = 0; } }
		}
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), focused = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState();
	}

	public sealed class GUISettings {
		public Color cursorColor = Color.white;
	}

	// Only the text field's style (the one style the game asks for).
	public class GUISkin : Object {
		public GUISettings settings = new GUISettings();
		public GUIStyle textField = new GUIStyle { name = "textfield" };
		// By name (case-insensitive); an unknown name logs an error.
		public GUIStyle GetStyle(string styleName) {
			if (string.Equals(textField.name, styleName, StringComparison.OrdinalIgnoreCase)) return textField;
			Debug.LogError("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return new GUIStyle();
		}
	}

	// Immediate-mode GUI: nothing is drawn; buttons are never pressed (Host.Click presses the game's buttons).
	public static class GUI {
		static GUISkin skinSet, skinDefault;
		public static Matrix4x4 matrix;
		public static GUISkin skin { get { return skinSet ?? (skinDefault ?? (skinDefault = new GUISkin { name = "GameSkin" })); } set { skinSet = value; } }
		internal static void Reset() { skinSet = null; skinDefault = null; }

		public static string TextField(Rect position, string text, int maxLength) {
			text = text ?? "";
			foreach (char ch in Input.inputString) {
				if (ch == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
				else if (ch != '\n' && ch != '\r') text += ch;
			}
			return maxLength >= 0 && text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}
}
