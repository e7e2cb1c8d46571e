/*
 * Shows the balloon with the chosen character's comment sprite and counts COMMENT_TIME down each
 * frame, hiding the balloon when the count reaches zero.
 */
using UnityEngine;

/// <summary>
/// キャラクター決定時の吹き出し。comment_番号 を出して、しばらくしたら消す。
/// </summary>
public class SelectComment : MonoBehaviour
{
	const float COMMENT_TIME = 2.0f;	// 表示時間(秒)

	public tk2dSprite balloon;		// 吹き出し
	private float time;

	void Start()
	{
		balloon.gameObject.SetActive(false);
	}

	void Update()
	{
		if (time > 0)
		{
			time -= Time.deltaTime;
			if (time <= 0)
			{
				balloon.gameObject.SetActive(false);
			}
		}
	}

	public void CommentStart(int chara)
	{
		// A new call while the balloon is shown swaps the sprite and restarts the two seconds.
		balloon.gameObject.SetActive(true);
		balloon.spriteId = balloon.GetSpriteIdByName("comment_" + chara);
		time = COMMENT_TIME;
	}
}
