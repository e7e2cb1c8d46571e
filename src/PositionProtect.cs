/*
 * Pulls this rigidbody toward mObj by setting its velocity to the offset each frame. GetHitFlg is
 * true when no trigger contact has stayed since the last exit.
 */
using UnityEngine;

public class PositionProtect : MonoBehaviour
{
	//変更させたいオブジェクトを格納する変数
	public GameObject mObj;
	private int HitCnt;
	private Rigidbody mRigid;

	void Start()
	{
		HitCnt = 0;
		mRigid = transform.GetComponent<Rigidbody>();
	}

	void Update()
	{
		mRigid.velocity = mObj.transform.position - transform.position;
	}

	public bool GetHitFlg()
	{
		return HitCnt == 0;
	}

	private void OnTriggerStay(Collider collider)
	{
		HitCnt = 1;
		Debug.Log("STARTHitCnt_" + HitCnt + " Name_" + collider.gameObject.name);
	}

	private void OnTriggerExit()
	{
		Debug.Log("ENDHitCnt_" + HitCnt);
		HitCnt = 0;
	}
}
