/*
 * Routes each frame's primary mouse button (the touch) either to the chalk line manager or to the
 * player's loaded cannon, checking CannonBigFlg before CannonFlg. A normal cannon fires on press.
 * A big cannon calls cannon_bt.TouchCheck on press and fires on release only if ReleaseCheck
 * passes, using the button's power. Fire then uses up the cannon and clears the player's cannon
 * state.
 */
using UnityEngine;

/// <summary>
/// タッチ(マウス)の入力。線を引くか、入っている大砲を撃つ。
/// 通常の大砲はタップで発射、大きい大砲はボタンを押して離すと発射。
/// </summary>
public class TouchAndMouse : MonoBehaviour
{
	const float CANNON_POWER = 250.0f;		// 通常の大砲の力
	const float CANNON_BIG_RATE = 3.0f;		// 大きい大砲: ボタンの力 × これ
	const float MAX_CANNON_BONUS = 1.2f;	// キャラ3(MAX)は大砲の力が強い
	const float CANNON_INVINCIBLE_TIME = 2.0f;	// 発射後の無敵(スピードアップと同じ)

	public Pause pause;
	public Player player;
	public ChalkLineManager chalk_line_manager;
	public CannonBt cannon_bt;

	void Update()
	{
		// ポーズ中のタッチは大砲に効かない(線はChalkLineManagerが断る)
		bool paused = pause.PauseFlg;
		if (Input.GetMouseButtonDown(0))
		{
			if (player.CannonBigFlg)
			{
				// 線を引くタッチではない
				chalk_line_manager.touch_flg = false;
				if (!paused)
				{
					cannon_bt.TouchCheck();
				}
			}
			else if (player.CannonFlg)
			{
				chalk_line_manager.touch_flg = false;
				if (!paused)
				{
					Fire(CANNON_POWER);
				}
			}
			else
			{
				chalk_line_manager.MouseButtonDown();
			}
		}
		if (Input.GetMouseButton(0))
		{
			chalk_line_manager.InTouch();
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (player.CannonBigFlg)
			{
				if (!paused && cannon_bt.ReleaseCheck())
				{
					// Big-cannon power is the button's power × 3, and Fire multiplies it by 1.2
					// for character 3: a button power of 100 gives 300, or 360 for character 3.
					Fire(cannon_bt.GetPower() * CANNON_BIG_RATE);
				}
			}
			else
			{
				chalk_line_manager.MouseButtonUp();
			}
		}
	}

	// 砲身の向き(角度0で上向き)に撃ち出す
	void Fire(float power)
	{
		Cannon cannon = player.UseCannon;
		bool big = player.CannonBigFlg;
		float angle = big ? cannon.GetBarrelRotate() : cannon.barrel_sprite.transform.eulerAngles.z;
		if (PlayerPrefs.GetInt("Pref_SelectChar", 0) == 3)
		{
			power *= MAX_CANNON_BONUS;
		}
		// Rotates "up" by the angle about z, so 0 pushes straight up and 90 pushes toward −x
		// (left).
		player.PlayerMove(Quaternion.Euler(0, 0, angle) * Vector3.up * power, ForceMode.Force);

		cannon.UseFlg = false;
		cannon.SetReuseTime();

		if (big)
		{
			player.CannonBigFlg = false;
			player.cannon_big_info.Pop(false);
			cannon_bt.gameObject.SetActive(false);
			player.cannon_gauge.gameObject.SetActive(false);
			player.AfterBig();
		}
		else
		{
			player.CannonFlg = false;
			player.cannon_info.Pop(false);
			// 何にも重ならなくなるまで半透明のまま
			player.MeshRenderFlg = true;
			player.Invincible(CANNON_INVINCIBLE_TIME, true);
		}
	}
}
