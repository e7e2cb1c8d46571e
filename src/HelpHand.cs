using UnityEngine;

/// <summary>
/// Pins the object to its starting position every frame, which cancels any movement from elsewhere.
/// </summary>
public class HelpHand : MonoBehaviour {

  private tk2dSprite sprite;

  private Vector3 position;

	// Use this for initialization
	void Start () {
    sprite = gameObject.GetComponent<tk2dSprite>();
    position = gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
    gameObject.transform.position = position;
	}
}
