/*
 * After StartMessage, moves a goal message left by 2 units per fixed step. From step 150 on,
 * result.StartResult is called on every step.
 */
using UnityEngine;

public class GoalMessage : MonoBehaviour
{
	private Vector3 Position;
	private int Life;
	public Result result;
	private bool StartFlg;
	public Fade fade;
	void Start () 
	{
		Position = gameObject.transform.position;
		Life = 0;
	}


	void FixedUpdate()
	{
		if(StartFlg)
		{
			if(Life < 150)
			{
				Life++;
			}
			else
			{
				result.StartResult();
			}
			Position.x -= 2f;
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
