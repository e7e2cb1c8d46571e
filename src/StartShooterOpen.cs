using UnityEngine;

public class StartShooterOpen : MonoBehaviour
{
	private const float OPEN_MAX = 10.0f; // shooliner開く
	private const float OPEN_SPEED = 0.1f;

	public GameObject left;		// 左
	public GameObject right;	// 右

	private float Open;		// 開き
	private bool OpenFlg;	// 開く判定

	// Use this for initialization
	void Start ()
	{
		// Open starts at -5, so panels stay still for the first 50 steps after StartOpen, then
		// move for the next 100 steps, until Open reaches 10.
		Open = -5.0f;
		OpenFlg = false;
	}
	
	// Update is called once per frame
	void FixedUpdate()
	{
		if (OpenFlg)
		{
			if (Open < OPEN_MAX && Open > 0.0f)
			{
				left.transform.Translate(-OPEN_SPEED, 0.0f, 0.0f);
				right.transform.Translate(OPEN_SPEED, 0.0f, 0.0f);
			}
			// Open keeps growing after 10, but the range check stops any further movement.
			Open += OPEN_SPEED;
		}
	}

	public void StartOpen()
	{
		OpenFlg = true;
	}
}
