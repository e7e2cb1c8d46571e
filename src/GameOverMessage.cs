/*
 * After StartMessage, moves a game-over message left by 2.8 units per fixed step until it passes x
 * -1000, and plays a sound once. After 130 steps it starts the result screen once.
 */
using UnityEngine;

public class GameOverMessage : MonoBehaviour
{
	private Vector3 Position;
	private int Life;
	private bool StartFlg;
	public Result result;
	private bool result_flg;

	private bool sound_flg;
	void Start () 
	{
		Position = gameObject.transform.position;
		Life = 0;
	}


	void FixedUpdate()
	{
		if(StartFlg)
		{
			if(!sound_flg)
			{
				sound_flg = true;
				SoundManager.instance.PlayOneShot(3);
			}

			if(Life < 130)
			{
				Life++;
			}
			else
			{
				if(!result_flg)
				{
					result.StartResult();
					result_flg = true;
				}
			}
			if(Position.x > -1000)
			{
				Position.x -= 2.8f;
			}
			gameObject.transform.position = Position;
		}
	}

	public void StartMessage()
	{
		if(!StartFlg)
		{
			StartFlg = true;
			Position = gameObject.transform.position;
		}
	}
}
