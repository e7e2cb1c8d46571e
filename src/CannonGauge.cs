using UnityEngine;

/// <summary>
/// Holds references only and has no behaviour of its own.
/// </summary>
public class CannonGauge : MonoBehaviour {

	public CannonBt cannon_bt;
	public GameObject gauge_list;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
	}
}
