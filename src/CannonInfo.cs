using UnityEngine;

public class CannonInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The info starts hidden until Pop(true) is called.
		Pop (false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Pop(bool flg){
		if (flg) {
			this.gameObject.SetActive(true);
		}else{
			this.gameObject.SetActive(false);
		}
	}
}
