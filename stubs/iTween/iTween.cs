// Stand-in for iTween (tweening library): a plain stand-in written from the game's calls.
// MoveTo, MoveFrom, ScaleFrom and ColorTo each add one iTween component to the object. After its delay it
// takes the current value as the start and moves linearly to the end over "time" seconds (Time.deltaTime in
// Update), then removes itself; pingPong repeats for ever. Table keys: x, y, z, time, delay, looptype, islocal,
// color, includechildren; easetype is always linear (the only ease the game uses), so it is not read.
// An axis left out of the table keeps its current value.
// From tweens put the object at the given value at once and go back to where it was.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }
	public enum LoopType { none, pingPong }

	public string type;			// "move", "scale" or "color"
	public float time = 1;
	public float delay;
	public LoopType loopType = LoopType.none;
	public bool isLocal;
	Hashtable args;
	bool hasEnd;				// From tweens: the end is the value the object had when called
	Vector3 startVector, endVector;
	Color startColor, endColor;
	float clock;
	bool begun;

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, "move", args);
	}

	public static void MoveFrom(GameObject target, Hashtable args) {
		iTween tween = Launch(target, "move", args);
		tween.endVector = tween.GetVector();
		tween.hasEnd = true;
		tween.SetVector(tween.Override(tween.endVector));
	}

	public static void ScaleFrom(GameObject target, Hashtable args) {
		iTween tween = Launch(target, "scale", args);
		tween.endVector = tween.GetVector();
		tween.hasEnd = true;
		tween.SetVector(tween.Override(tween.endVector));
	}

	public static void ColorTo(GameObject target, Hashtable args) {
		Launch(target, "color", args);
		if (args.Contains("includechildren") && !(bool)args["includechildren"]) return;
		for (int i = 0; i < target.transform.GetChildCount(); i++) ColorTo(target.transform.GetChild(i).gameObject, args);
	}

	static iTween Launch(GameObject target, string type, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		if (args.Contains("islocal")) tween.isLocal = (bool)args["islocal"];
		if (args.Contains("looptype")) {
			object l = args["looptype"];
			tween.loopType = l is LoopType ? (LoopType)l : (LoopType)Enum.Parse(typeof(LoopType), l.ToString(), true);
		}
		return tween;
	}

	// The given axes over v.
	Vector3 Override(Vector3 v) {
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	Vector3 GetVector() {
		if (type == "scale") return transform.localScale;
		return isLocal ? transform.localPosition : transform.position;
	}

	void SetVector(Vector3 v) {
		if (type == "scale") transform.localScale = v;
		else if (isLocal) transform.localPosition = v;
		else transform.position = v;
	}

	// The colour shown: a tk2d sprite's or text mesh's, else a TextMesh's, else the renderer's material colour.
	Color GetColor() {
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null) return sprite.color;
		tk2dTextMesh tk2dText = GetComponent<tk2dTextMesh>();
		if (tk2dText != null) return tk2dText.color;
		TextMesh text = GetComponent<TextMesh>();
		if (text != null) return text.color;
		Renderer r = GetComponent<Renderer>();
		return r != null && r.material != null ? r.material.color : Color.white;
	}

	void SetColor(Color c) {
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		tk2dTextMesh tk2dText = GetComponent<tk2dTextMesh>();
		TextMesh text = GetComponent<TextMesh>();
		Renderer r = GetComponent<Renderer>();
		if (sprite != null) sprite.color = c;
		else if (tk2dText != null) tk2dText.color = c;
		else if (text != null) text.color = c;
		else if (r != null && r.material != null) r.material.color = c;
	}

	void Begin() {
		if (type == "color") {
			startColor = GetColor();
			endColor = args.Contains("color") ? (Color)args["color"] : startColor;
		} else {
			startVector = GetVector();
			if (!hasEnd) endVector = Override(startVector);
		}
	}

	void Update() {
		clock += Time.deltaTime;
		if (clock < delay) return;
		if (!begun) { begun = true; Begin(); }
		float p = time > 0 ? (clock - delay) / time : 1;
		bool done = loopType == LoopType.none && p >= 1 || time <= 0;
		if (done) p = 1;
		else if (loopType == LoopType.pingPong) {
			int cycle = (int)Mathf.Floor(p);
			p -= cycle;
			if (cycle % 2 == 1) p = 1 - p;
		}
		Apply(p);
		if (done) Destroy(this);
	}

	void Apply(float e) {
		if (type == "color") SetColor(new Color(startColor.r + (endColor.r - startColor.r) * e, startColor.g + (endColor.g - startColor.g) * e,
			startColor.b + (endColor.b - startColor.b) * e, startColor.a + (endColor.a - startColor.a) * e));
		else SetVector(startVector + (endVector - startVector) * e);
	}
}
