// Stand-in for 2D Toolkit's (tk2d) text mesh: a plain stand-in written from the game's calls.
// Setting text changes nothing on screen until Commit() makes it the shown text (shownText), as the
// mesh is rebuilt only then; the text set before the object wakes is shown from the start.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
	public string shownText = "";

	void Awake() {
		Commit();
	}

	public void Commit() {
		shownText = text;
	}
}
