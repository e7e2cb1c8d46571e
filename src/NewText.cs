/*
 * Makes a TextMesh pulse: its material alpha rises by 0.08 each frame until it reaches 1, then
 * falls until it is at or below 0.3, and the cycle repeats.
 */
using UnityEngine;

public class NewText : MonoBehaviour {

	// Use this for initialization

  private const int STATE_ALPHA_START = 0;
  private const int STATE_ALPHA_END = 1;

  private TextMesh text_mesh;

  public Color color;

  private int State = STATE_ALPHA_START;

	void Start () {
    text_mesh = gameObject.GetComponent<TextMesh>();
	  text_mesh.renderer.material.color = color;
	}
	
	// Update is called once per frame
	void Update () {
    // Example: starting at 0.3, alpha reaches 1.02 after nine frames, and the next frame switches
    // to fading.
    switch (State) {
      case STATE_ALPHA_START:
          if (color.a < 1.0f) {
            color.a += 0.08f;
          }
          else {
            State = STATE_ALPHA_END;
          }
          break;
      case STATE_ALPHA_END:
          if (color.a > 0.3f) {
            color.a -= 0.08f;
          }
          else {
            State = STATE_ALPHA_START;
          }
          break;
    }
    text_mesh.renderer.material.color = color;
	}
}
