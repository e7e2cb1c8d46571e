// Stand-in for 2D Toolkit (tk2d) sprite animation: a plain stand-in written from the game's calls.
// A clip is a name, a frame rate and a list of sprite names; the animator steps the sprite on its object
// through the playing clip's frames with Time.deltaTime. The playing clip's name stays readable.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationClip {
	public string name;
	public float fps = 10;
	public bool loop = true;
	public List<string> frames = new List<string>();	// sprite names in the sprite's collection

	public tk2dSpriteAnimationClip(string name, float fps, bool loop, params string[] frames) {
		this.name = name;
		this.fps = fps;
		this.loop = loop;
		this.frames.AddRange(frames);
	}
}

// A library of clips, found by name.
public class tk2dSpriteAnimation : Object {
	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();

	public tk2dSpriteAnimation(string name, params tk2dSpriteAnimationClip[] clips) {
		this.name = name;
		this.clips.AddRange(clips);
	}

	public tk2dSpriteAnimationClip GetClipByName(string name) {
		return clips.Find(c => c.name == name);
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public tk2dSpriteAnimation Library;
	public string CurrentClipName;	// the clip last played (kept after Stop or the end of a one-shot clip)
	public bool Playing;
	float clipTime;
	int frame = -1;

	public tk2dSpriteAnimationClip CurrentClip {
		get { return (object)Library == null || CurrentClipName == null ? null : Library.GetClipByName(CurrentClipName); }
	}

	public bool IsPlaying(string name) {
		return Playing && CurrentClipName == name;
	}

	// Plays the clip from its first frame; playing the clip already playing goes on undisturbed.
	public void Play(string name) {
		if (IsPlaying(name)) return;
		CurrentClipName = name;
		Playing = true;
		clipTime = 0;
		frame = -1;
		ShowFrame(0);
	}

	void Update() {
		tk2dSpriteAnimationClip clip = CurrentClip;
		if (!Playing || clip == null || clip.frames.Count == 0) return;
		clipTime += Time.deltaTime;
		int f = (int)(clipTime * clip.fps);
		if (clip.loop) f %= clip.frames.Count;
		else if (f >= clip.frames.Count) { f = clip.frames.Count - 1; Playing = false; }
		ShowFrame(f);
	}

	void ShowFrame(int f) {
		tk2dSpriteAnimationClip clip = CurrentClip;
		if (clip == null || f == frame || f >= clip.frames.Count) return;
		frame = f;
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite == null) return;
		sprite.SetSprite(clip.frames[f]);
	}
}

// The older animated sprite: a tk2dSprite whose Play calls go to the tk2dSpriteAnimator on its object
// (added when missing), so the animator's Library holds the clips.
public class tk2dAnimatedSprite : tk2dSprite {
	public tk2dSpriteAnimator Animator {
		get {
			tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
			return animator != null ? animator : gameObject.AddComponent<tk2dSpriteAnimator>();
		}
	}

	public string CurrentClipName { get { tk2dSpriteAnimator a = GetComponent<tk2dSpriteAnimator>(); return a != null ? a.CurrentClipName : null; } }

	public void Play(string name) { Animator.Play(name); }
}
