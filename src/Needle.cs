using UnityEngine;

/// <summary>
/// Has no behaviour yet. Its collision handler is empty.
/// </summary>
public class Needle : MonoBehaviour {

	public tk2dSprite Sprite;
	// Use this for initialization
	void Start () {
		if(Define.GAME_MODE==Define.DEFINE_WHITE_MODE){
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision){
	}

}
