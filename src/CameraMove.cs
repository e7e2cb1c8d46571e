/*
 * Keeps the camera at its starting height offset above the player, moving only upward and stopping
 * once the player is in the result state.
 */
using UnityEngine;

/// <summary>
/// ゲームカメラ。プレイヤーが登ると一緒に上がり、下がることはない。死んだら止まる。
/// </summary>
public class CameraMove : MonoBehaviour
{
	public Player player;
	private float offset;	// プレイヤーとの高さの差

	void Start()
	{
		offset = transform.position.y - player.transform.position.y;
	}

	void Update()
	{
		if (player.PlayerState == Player.STATE_RESULT)
		{
			return;
		}
		float y = player.transform.position.y + offset;
		if (y > transform.position.y)
		{
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}
	}
}
