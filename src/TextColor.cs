using UnityEngine;

/// <summary>
/// Applies the inspector colour once to the text material at start.
/// </summary>
public class TextColor : MonoBehaviour {

  private TextMesh text_mesh;

  public Color color;

	// Use this for initialization
	void Start () {
    text_mesh = gameObject.GetComponent<TextMesh>();
    text_mesh.renderer.material.color = color;
	}
	
	// Update is called once per frame
	void Update () {
    
	}
}
