using UnityEngine;

//----------------------------------------------------------------
//// 歯車リソース管理
//// 歯車の最大最小値の管理用
//----------------------------------------------------------------
public class GearAngleRes : MonoBehaviour {

	/// <summary>
	/// This holds limits only. Other scripts read max_z and min_z, and nothing here changes them.
	/// </summary>
	public float max_z;
	public float min_z;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	}
}
