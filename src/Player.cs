/*
 * Runs the player body each physics step. It turns the change in position since the last step into
 * speed, keeps the greatest height as distance, runs the magnet, invincibility and
 * after-big-cannon timers, pulls the body into a cannon's centre and aims the laser animation.
 * Contacts below the body start jumps. The jump force comes from the Stop coroutine 0.14 s later,
 * and Jump clears JumpFlg a further 0.05 s after that. Trigger callbacks take cannons and items,
 * mirror the body across walls and count overlaps in HitCnt, which gates when a hidden body turns
 * solid again. Dead stores the best height under "LongestRecord".
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
	// ゲームモード
	public const int STATE_START = 0;
	public const int STATE_NORMAL = 1;
	public const int STATE_RESULT = 2;

	// 大砲の時間
	private const float BIG_CANNON_TIME = 2.0f;
	// マグネットの効果時間
	private const int MAGNET_TIME = 10;
	// ジャンプ時のパワー
	private const float Power = 90.0f;

	public TextMesh speed_display;		// 速度表示テキスト
	/// <summary>
	/// Highest world y reached; Dead saves it when it is above the stored record.
	/// </summary>
	private float MaxYPos;				// 最高到達高さ
	public tk2dSpriteAnimation[] char_animation;	// アニメーション
	public tk2dAnimatedSprite image_anime;	// 画像アニメーションスプライト
	private tk2dSprite image_sprite;				// 画像

	// 速度,forwardフラグ
	private float Speed;
	/// <summary>
	/// Speed is the x change since OldPosition times 100, and YSpeed is the y change times 15, both
	/// measured per physics step.
	/// </summary>
	private float YSpeed;
	// ジャンプ判断
	public bool JumpFlg;

	public GoalMessage goal_message;				// ゴールメッセージ
	public GameOverMessage gameover_message;		// ゲームオーバーメッセージ

	// コンポーネント
	private Rigidbody rigidbody;
	private MeshRenderer mesh;
	private SphereCollider sphere_collider;

	public Score score;				// スコア
	public Result result;			// リザルト
	public Smoke smoke;				// 走行時の煙
	public JumpSmoke jumpsmoke;		// ジャンプ時のスモーク
	public ChalkLineManager chalk_line_manager;		// チョークラインマネージャー

	// テキスト表示
	public TextMesh distance_text;
	private float distance;
	/// <summary>
	/// Largest height above PlayerObject so far, so the shown metres never drop while the body
	/// falls.
	/// </summary>
	public float distance_max;

	public GameObject PlayerObject;		// 距離の基準
	public DeadAnime dead_anime;		// 死亡アニメ

	// 距離
	public float Distance;

	public PlayerTracking player_magnet_area;	// プレイヤー追跡エリア

	// マグネットの時間、フラグ
	private float MagnetTime;
	/// <summary>
	/// The magnet stays on until MagnetTime, which adds Time.deltaTime each step, exceeds 10
	/// seconds.
	/// </summary>
	private bool MagnetFlg;

	// 無敵時間、フラグ
	private float InvincibleTime;
	/// <summary>
	/// Set by Invincible; FixedUpdate counts InvincibleTime down in seconds and calls
	/// InitInvincible when it reaches zero.
	/// </summary>
	private bool InvincibleFlg;

	// ワープフラグ
	bool WarpFlg;
	float WarpPos;

	// 無重力時間
	float ZeroGravityTime;

	/// <summary>
	/// Largest whole-number absolute Speed seen.
	/// </summary>
	public int max_speed;			// 最高速度

	// 大砲
	public CannonInfo cannon_info;			// 大砲案内			
	public CannonInfo cannon_big_info;		// 大砲案内(大)	
	public GuardBlock guardblock;			// バリア
	public Cannon UseCannon;				// 使用中の大砲
	public bool CannonFlg;					// 大砲フラグ
	public bool CannonBigFlg;				// 大砲フラグ

	public CannonBt cannon_bt;				// ジャンプボタン		
	public CannonGauge cannon_gauge;		// ゲージ

	// ゲーム終了した時のカウント
	private int Count = 0;
	// ジャンプ時の移動量
	private float Ref = 0;

	// フィーバー
	public FeverGauge mFeverGauge;
	/// <summary>
	/// Counts physics steps of invincibility spent outside a cannon; an after-image is spawned when
	/// it reads 5, and then it restarts.
	/// </summary>
	private int mAfterImageTime;
	private bool mFeverFlg;
	public CutIn mCutIn;
	public GameObject mAfterImagePref;
	public PlayerFeverEffect mFeverEffect;

	// 大砲半透明フラグ
	public bool MeshRenderFlg;
	/// <summary>
	/// Set while x is outside 133..191, so the velocity flip happens once per excursion.
	/// </summary>
	bool WallFlg;

	public bool AfterBigFlg; // 大砲後
	/// <summary>
	/// Entered triggers minus exited ones, skipping objects with the item names listed in the
	/// trigger callbacks.
	/// </summary>
	int HitCnt;
	public float AfterBigTime;

	// 距離によって背景を変える
	int ChangeBackLength = 0;
	public ChangeBackGround changeBackGround;

	// レーザー
	string[] LaserAnimeType = 
	{
		"left",
		"left_down",
		"down",
		"right_down",
		"right",
		"right_up",
		"up",
		"left_up",
	};

	// 前回の位置
	private Vector3 OldPosition = Vector3.zero;
	// 前へ進んでいるか
	private bool ForwardFlg = true;
	// プレイヤーの状態
	public int PlayerState = STATE_NORMAL;

	void Start()
	{
		rigidbody = this.gameObject.GetComponent<Rigidbody>();
		mesh = this.gameObject.GetComponent<MeshRenderer>();
		sphere_collider = this.gameObject.GetComponent<SphereCollider>();

		image_anime = this.gameObject.GetComponent<tk2dAnimatedSprite>();
		image_sprite = this.gameObject.GetComponent<tk2dSprite>();
		// The animation library is picked by the saved character index, which must lie within
		// char_animation.
		this.gameObject.GetComponent<tk2dSpriteAnimator>().Library = char_animation[ PlayerPrefs.GetInt("Pref_SelectChar" , 0)];

		// ジャンプンフラグ初期化
		JumpFlg = false;

		// 初期化
		player_magnet_area.gameObject.SetActive(false);

		// 無敵時間初期化
		InitInvincible();

		// 初期化
		OldPosition = this.gameObject.transform.position;
		MaxYPos = this.gameObject.transform.position.y;

		// 大砲
		UseCannon = new Cannon();

		// 前へ進む
		PlayerMove(new Vector3(45, 45, 0.0f), ForceMode.Force);

		cannon_bt.gameObject.SetActive(false);
		cannon_gauge.gameObject.SetActive(false);

		mFeverFlg = false;
		WallFlg = false;

		// 大砲半透明フラグ
		AfterBigFlg = false;
		MeshRenderFlg = false;

		ChangeBackLength = 0;
	}
	

	void FixedUpdate()
	{


		// While inside a cannon, the body is kept hidden and its collider stays a trigger every
		// step.
		if(CannonBigFlg || CannonFlg)
			MeshRender(false);


		// While the collider is a trigger, x outside 133..191 reverses the x velocity and keeps
		// 70% of it, so 10 becomes -7; WallFlg stops a repeat until x is back in range.
		if(this.gameObject.collider.isTrigger)
		{
			// 左右の壁判定
			if (133.0f > this.transform.position.x || 191.0f < this.transform.position.x)
			{
				if (WallFlg == false)
				{
					rigidbody.velocity = new Vector3(rigidbody.velocity.x * -0.7f, rigidbody.velocity.y, rigidbody.velocity.z);
				}
				WallFlg = true;
			}
			if (133.0f <= this.transform.position.x && 191.0f >= this.transform.position.x)
			{
				if (WallFlg == true)
				{
					WallFlg = false;
				}
			}
		}else{
			WallFlg = false;
		}

		// MeshRenderFlg queues the body to show its mesh, turn solid and regain gravity.
		if(MeshRenderFlg)
		{
			// This waits for HitCnt to reach zero, so the body is not made solid inside another
			// object.
			if(GetHitFlg())
			{
				MeshRender(true);
				rigidbody.useGravity = true;
				MeshRenderFlg = false;
			}
		}

		// Holding Space zeroes the velocity on every physics step.
		if(Input.GetKey(KeyCode.Space))
		{
			rigidbody.velocity = Vector3.zero;
		}

		// スコア表示
		if (PlayerState != STATE_RESULT)
		{
			// For example, 1234 units above PlayerObject gives Distance 123.4 and the text "123m".
			distance = (this.gameObject.transform.position.y - PlayerObject.transform.position.y);

			if (distance_max <= distance)
			{
				distance_max = distance;
			}

			Distance = distance_max / 10;
			distance_text.text = (int)(Distance) + "m";

			// 距離で雲のレイヤー変える
			int Length = (int)Distance/300;
			// Bands are 300 m wide, so Distance 650 is band 2; the background changes once when
			// the band rises, even if it rose by more than one.
			if(Length>ChangeBackLength)
			{
				changeBackGround.BackGroundChange();
			}
			ChangeBackLength = Length;
		}

		// 速度をスピードテキストに入れる
		Speed = ((this.gameObject.transform.position.x - OldPosition.x)* 100);
		YSpeed = ((this.gameObject.transform.position.y - OldPosition.y )* 15);

		if (Speed >= 0.0f)
		{
			ForwardFlg = true;
		}else{
			ForwardFlg = false;
		}

		int Abs = (int)Mathf.Abs(Speed);
		
		// 煙演出
		// スタート時のむきによって走っていないときの煙の演出
		if (PlayerState == STATE_START)
		{
			// Running smoke shows only in STATE_START above speed 30; every other case turns it
			// off.
			if (Speed > 30.0f)
			{
				// 煙表示
				this.smoke.StartParticle(true);
				this.jumpsmoke.StartParticle(false);
			}else{
				// 煙
				this.smoke.StartParticle(false);
			}
		}else{
			// 煙
			this.smoke.StartParticle(false);
		}
		
		// 最高速度の更新
		if (max_speed < Abs)
		{
			max_speed = Abs;
		}

		// 落下速度軽減
		if (this.gameObject.transform.position.y < OldPosition.y - 1.0f)
		{
			// A fall of more than 1 unit since the last step adds drag of half the excess, so a
			// 3-unit drop gives drag 1.0.
			rigidbody.drag = (OldPosition.y - 1.0f - this.gameObject.transform.position.y)*0.5f;
		}else{
			rigidbody.drag = 0.0f;
		}
			
		// テキスト関係
		{
			speed_display.text = Abs + "km/h";
			OldPosition = this.gameObject.transform.position;
			if (MaxYPos < this.gameObject.transform.position.y)
			{
				MaxYPos = this.gameObject.transform.position.y;
			}
		}

		// 画面下から落ちた時に死亡
		if(this.gameObject.transform.position.y < mCutIn.transform.position.y-62 )
		{
			// Dies when more than 62 units below the cut-in object's y.
			Dead();
		}

		// マグネット化限界
		if (MagnetFlg == true)
		{
			MagnetTime += Time.deltaTime;
			if (MagnetTime > MAGNET_TIME)
			{
				MagnetFlg = false;
				MagnetTime = 0;
				player_magnet_area.gameObject.SetActive(false);
			}
		}

		// 無敵時間限界
		if (InvincibleFlg == true)
		{
			InvincibleTime -= Time.deltaTime;
			if (InvincibleTime <= 0.0f)
			{
				InitInvincible();
			}
			// Checked before the increment, so the after-image comes on the step the counter reads
			// 5, one every fifth step; it sits 0.01 further in z and copies the current sprite
			// frame.
			if(mAfterImageTime/5==1)
			{
				mAfterImageTime=0;
				tk2dSprite clone = (Instantiate(mAfterImagePref,new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z+0.01f),new Quaternion())as GameObject).GetComponent<tk2dSprite>();
				clone.spriteId = image_sprite.spriteId;
			}

			if(CannonFlg == false && CannonBigFlg == false)
				mAfterImageTime++;
		}else if( AfterBigFlg ){
			if(AfterBigTime >= BIG_CANNON_TIME)
			{
				MeshRenderFlg = true;
				AfterBigFlg = false;
				Invincible(5, true);
			}
			AfterBigTime += Time.deltaTime;
		}

		if (CannonFlg || CannonBigFlg)
		{
			if (UseCannon != null)
			{
				// 大砲の場所に着いたら大砲の中央に入る
				Vector3 new_pos = this.gameObject.transform.position;

				// Each axis moves 0.5 per step toward the cannon until it is within 0.3. That
				// window is wider than the step, so the body settles; a 2-unit gap takes 4 steps.
				if (new_pos.x < UseCannon.transform.position.x - 0.3f)
				{
					new_pos.x += 0.5f;
				}
				if (new_pos.x > UseCannon.transform.position.x + 0.3f)
				{
					new_pos.x -= 0.5f;
				}
				if (new_pos.y < UseCannon.transform.position.y - 0.3f)
				{
					new_pos.y += 0.5f;
				}
				if (new_pos.y > UseCannon.transform.position.y + 0.3f)
				{
					new_pos.y -= 0.5f;
				}

				this.gameObject.transform.position = new_pos;
			}
		}

		// Runs last, so while the laser shows, its direction animation replaces any animation set
		// earlier in the step.
		LaserAnime();
	}

	// 初期化
	public void PlayerStart()
	{
		// StartFever freezes the rigidbody and starts the cut-in before the jump animation and the
		// upward push.
		PlayerState = STATE_NORMAL;
		SoundManager.instance.PlayBGM(1);
		StartFever();

		this.image_anime.Play("jump");

		// キャラクター動き
		this.PlayerMove(new Vector3(0, 70, 0), ForceMode.Force);
	}

	// 移動
	public void PlayerMove(Vector3 speed, ForceMode force_mode)
	{
		rigidbody.AddForce(speed, force_mode);
	}

	// ジャンプ
	public void PlayerJump(Collision collision)
	{
		// 跳ね返りによって分岐
		if (collision.gameObject.tag != "BoundBlock")
		{
			// 跳ね返り移動量のキープ
			Ref = rigidbody.velocity.x;
			// 移動量初期化
			Vector3 velocity = new Vector3(0, 0, 0);
			// Only non-BoundBlock contacts stop the body here, keeping their x velocity in Ref for
			// Stop; a BoundBlock keeps its bounce velocity.
			rigidbody.velocity = velocity;
		}

		jumpsmoke.StartParticle(true);

		// The jump force comes 0.14 s later from Stop, and JumpFlg stays set until Jump clears it
		// 0.05 s after that.
		StartCoroutine("Stop");
		if(!mFeverFlg)
			this.image_anime.Play("jump");
	}

	// プレイヤー停止
	public IEnumerator Stop()
	{
		yield return new WaitForSeconds(0.14f);

		// Resets the stuck counter that OnCollisionStay uses for its fallback jump.
		Count = 0;

		Debug.Log("STOPTHe");

		//プレイヤーの移動
		StartCoroutine("Jump");
		// Character index 2 jumps with 1.15 times Power of 90, which is 103.5; Ref is added back
		// as the x part of the force.
		float greenSkill = PlayerPrefs.GetInt("Pref_SelectChar" , 0)==2?1.15f:1;
		PlayerMove(new Vector3(Ref, Power * greenSkill,0),ForceMode.Force);

		Ref = 0;
	}

	public IEnumerator Jump()
	{
		yield return new WaitForSeconds(0.05f);

		JumpFlg = false;
	}

	// 前に進んでいる場合true,戻っている場合false(Speed>0)
	public bool GetForwardFlg()
	{
		return ForwardFlg;
	}

	public float GetSpeed()
	{
		return Speed;
	}

	public float GetYSpeed()
	{
		return YSpeed;
	}

	// 加速
	public void Acceleration()
	{
		Vector3 velocity = rigidbody.velocity;
		if(!mFeverFlg)
			this.image_anime.Play("jump");
		// Vertical velocity is zeroed first, so a fall does not eat into the push of 180 along the
		// body's up axis.
		velocity.y = 0;
		rigidbody.velocity = velocity;

		PlayerMove(this.transform.up * 180.0f, ForceMode.Force);
	}

	// 半透明
	public void MeshRender(bool flg)
	{
		mesh.enabled = flg;

		// Hidden bodies become triggers and pass through objects; visible ones are solid.
		if (flg == false)
		{
			this.gameObject.collider.isTrigger = true;
		}else{
			this.gameObject.collider.isTrigger = false;
		}
	}

	public void AfterBig()
	{
		// Starts the after-big timer path in FixedUpdate; AfterBigTime is reset by cannon entry
		// and InitInvincible, not here.
		mesh.enabled = true;
		AfterBigFlg = true;
	}

	// 死亡
	public void Dead()
	{
		// ゲーム終了してたら無視
		if (PlayerState == STATE_RESULT)
		{
			// Every call after the first returns at once, so the record and effects happen only
			// once.
			return;
		}

		// 死亡アニメ
		Instantiate(dead_anime, this.gameObject.transform.position, new Quaternion());

		// 記録確認
		if (PlayerPrefs.GetFloat("LongestRecord", -100.0f) < MaxYPos)
		{
			// The default of -100 matches LongestFlag's default, so with no stored record any
			// MaxYPos above -100 is saved.
			PlayerPrefs.SetFloat("LongestRecord", MaxYPos);
		}

		// リザルトモードに
		PlayerState = STATE_RESULT;
		gameover_message.StartMessage();

		// 移動量0
		rigidbody.velocity = new Vector3(0, 0, 0);
		// 表示消す
		this.gameObject.SetActive(false);
		// Deactivating the body stops its FixedUpdate; the magnet area is a separate object and is
		// hidden here.
		player_magnet_area.gameObject.SetActive(false);
	}
	
	// 無敵関係
	public void InitInvincible()
	{
		InvincibleFlg = false;
		InvincibleTime = 0;
		AfterBigTime = 0;

		// If the after-big phase was still on, the body is queued to turn solid and gravity stays
		// off until FixedUpdate finds no overlaps.
		if(AfterBigFlg)
		{
			MeshRenderFlg = true;
			rigidbody.useGravity = false;
		}

		AfterBigFlg = false;

		//半透明消す
		guardblock.Pop(false);
	}
	
	// 無敵
	public void Invincible(float time, bool _flg)
	{
		InvincibleFlg = true;
		InvincibleTime = time;

		// The guard block is shown unless white mode is on.
		if (Define.DEFINE_WHITE_MODE_FLG == false)
		{
			guardblock.Pop(true);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag !="Wall")
		{
			foreach (ContactPoint contact in collision.contacts)
			{
				if (PlayerState == STATE_NORMAL)
				{
					// 通常ジャンプ
					if (contact.point.y < this.gameObject.transform.position.y-1.35f&&JumpFlg==false)
					{
						// Only contacts more than 1.35 below the centre count as landings. JumpFlg
						// is set before the call, so one collision gives at most one jump.
						JumpFlg = true;
						PlayerJump(collision);
						Debug.Log("通常ジャンプ");
					}
				}
			}
		}

		// 死亡
		if (collision.gameObject.tag == "Needle")
		{
			// A needle kills unless the body is invincible.
			if (InvincibleFlg == false)
			{
				Dead();
			}
		}
	}

	void OnCollisionStay(Collision collision)
	{
		if(collision.gameObject.tag !="Wall")
		{
			// Count grows on every stay step and is reset in Stop; after 10 stays, a contact up to
			// 1.35 above centre also triggers a jump, to free a body stuck in a block.
			Count++;
			foreach (var contact in collision.contacts)
			{
				if (PlayerState == STATE_NORMAL)
				{
					// 緊急ジャンプ
					if (contact.point.y < this.gameObject.transform.position.y+1.35f && Count >= 10 && JumpFlg == false)
					{
						JumpFlg = true;
						PlayerJump(collision);
						Debug.Log("埋まっている?ので緊急ジャンプ");
					}
				}
			}
		}

		// 死亡
		if (collision.gameObject.tag == "Needle")
		{
			if (InvincibleFlg == false)
			{
				Dead();
			}
		}
	}

	void OnTriggerStay(Collider collider)
	{
		if(PlayerState == STATE_NORMAL && collider.gameObject.tag=="Wall" && WarpFlg==false)
		{
			// Past ±35 in local x the player is mirrored to the other side; WarpFlg keeps this to
			// one warp until it leaves the wall.
			WarpPos = transform.localPosition.x;
			// WarpPos is local x at the check; for example, 36 becomes -36.
			if(WarpPos >=35 || WarpPos<=-35)
			{
				WarpPos = WarpPos*-1;
				transform.localPosition = new Vector3(transform.localPosition.x*-1,transform.localPosition.y,transform.localPosition.z);
				// ワープは速度に入れない
				OldPosition = this.gameObject.transform.position;
				WarpFlg = true;
			}
		}


		// 大砲
		if (collider.gameObject.tag == "Cannon" && CannonFlg == false && mFeverFlg == false && rigidbody.constraints != RigidbodyConstraints.FreezeAll)
		{
			// UseCannon starts as a Cannon made with new, which Unity compares equal to null, so
			// the reference itself is checked.
			if (AfterBigFlg == false && (object)UseCannon != null)
			{
				// Stay repeats the Enter logic and also requires no cannon in use and a rigidbody
				// that is not fully frozen. A cannon overlapped while fever or the after-big phase
				// blocked it is therefore taken once these end.
				UseCannon = collider.gameObject.GetComponent<Cannon>();
				// CheckUse gates reuse of a cannon, and UseFlg then marks it as taken.
				if (UseCannon.CheckUse() == true)
				{
					UseCannon.UseFlg = true;

					if (PlayerState == STATE_START)
					{
						this.image_anime.Play("Wait");
					}

					InvincibleTime = 0;
					AfterBigTime = 0;
					CannonFlg = true;
					MeshRenderFlg = false;
					rigidbody.useGravity = false;
					rigidbody.velocity = Vector3.zero;
					rigidbody.angularVelocity = Vector3.zero;

					MeshRender(false);		// 半透明

					cannon_info.Pop(true);	// 大砲案内

					SoundManager.instance.PlayOneShot(0);	// 大砲SE
					// Entering a cannon destroys any chalk line still present.
					if (chalk_line_manager.GetChalkPrototype() != null)
					{
						// ラインを破棄
						Destroy(chalk_line_manager.GetChalkPrototype().gameObject);
					}
				}
			}
		}

		if (collider.gameObject.tag == "CannonBig" && CannonBigFlg == false && mFeverFlg == false && rigidbody.constraints != RigidbodyConstraints.FreezeAll)
		{
			if (AfterBigFlg == false && (object)UseCannon != null)
			{
				
				UseCannon = collider.gameObject.GetComponent<Cannon>();
				if (UseCannon.CheckUse() == true)
				{
					UseCannon.UseFlg = true;

					InvincibleTime = 0;
					AfterBigTime = 0;
					CannonBigFlg = true;
					rigidbody.useGravity = false;
					rigidbody.velocity = Vector3.zero;
					rigidbody.angularVelocity = Vector3.zero;

					MeshRender(false);		// 半透明
					MeshRenderFlg = false;
					cannon_big_info.Pop(true);	// 大砲案内

					// The big cannon also shows its button and its gauge.
					cannon_bt.gameObject.SetActive(true);
					cannon_gauge.gameObject.SetActive(true);

					SoundManager.instance.PlayOneShot(0);	// 大砲SE
					if (chalk_line_manager.GetChalkPrototype() != null)
					{
						// ラインを破棄
						Destroy(chalk_line_manager.GetChalkPrototype().gameObject);
					}
				}
			}
		}
	}

    void OnTriggerEnter(Collider collider)
    {
		// 大砲
		if (collider.gameObject.tag == "Cannon" && AfterBigFlg == false && mFeverFlg == false)
		{
			
			UseCannon = collider.gameObject.GetComponent<Cannon>();
			if (UseCannon.CheckUse() == true)
			{
				UseCannon.UseFlg = true;

				if (PlayerState == STATE_START)
				{
					this.image_anime.Play("Wait");
				}

				InvincibleTime = 0;
				AfterBigTime = 0;
				CannonFlg = true;
				MeshRenderFlg = false;
				rigidbody.useGravity = false;
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;

				MeshRender(false);		// 半透明
				// Enter shows the cannon guide only in STATE_NORMAL, while Stay always shows it.
				if (PlayerState == STATE_NORMAL)
				{
					cannon_info.Pop(true);	// 大砲案内
				}

				SoundManager.instance.PlayOneShot(0);	// 大砲SE
				if (chalk_line_manager.GetChalkPrototype() != null)
				{
					// ラインを破棄
					Destroy(chalk_line_manager.GetChalkPrototype().gameObject);
				}
			}
		}

		if (collider.gameObject.tag == "CannonBig" && AfterBigFlg == false && mFeverFlg == false )
		{
			UseCannon = collider.gameObject.GetComponent<Cannon>();
			Debug.Log(UseCannon);
			if (UseCannon.CheckUse() == true)
			{
				UseCannon.UseFlg = true;

				MeshRenderFlg = false;
				InvincibleTime = 0;
				AfterBigTime = 0;
				CannonBigFlg = true;
				rigidbody.useGravity = false;
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;

				MeshRender(false);		// 半透明
				cannon_big_info.Pop(true);	// 大砲案内
				cannon_bt.gameObject.SetActive(true);
				cannon_gauge.gameObject.SetActive(true);

				SoundManager.instance.PlayOneShot(0);	// 大砲SE
				if (chalk_line_manager.GetChalkPrototype() != null)
				{
					// ラインを破棄
					Destroy(chalk_line_manager.GetChalkPrototype().gameObject);
				}
			}
		}

		// 加速
		if (collider.gameObject.tag == "SpeedUp")
		{
			// During the after-big phase, a speed-up only plays its sound.
			if (AfterBigFlg == false)
			{
				Acceleration();		// 加速
				Invincible(2, true);
			}

			SoundManager.instance.PlayOneShot(7);
		}
		
		// アイテムゲット
		if (collider.gameObject.tag == "Star")
		{
			score.AddScore(10);
			mFeverGauge.PlusPoint(FeverGauge.ONE_STAR_POINT);
			SoundManager.instance.PlayOneShot(8);
		}
		if (collider.gameObject.tag == "BigStar")
		{
			score.AddScore(100);
			mFeverGauge.PlusPoint(FeverGauge.BIG_STAR_POINT);
			SoundManager.instance.PlayOneShot(15);
		}

		if (collider.gameObject.tag == "Chalk")
		{
			chalk_line_manager.line_gauge.PlusPoint(0.3f);
			SoundManager.instance.PlayOneShot(14);
		}
        if (collider.gameObject.tag == "Magnet")
        {
            MagnetFlg = true;
            player_magnet_area.gameObject.SetActive(true);
			MagnetTime = 0;
			SoundManager.instance.PlayOneShot(12);
        }

		// Counted by object name, not tag. The listed names are ignored, and any other trigger
		// adds one to HitCnt here and removes one on exit.
		switch (collider.gameObject.name)
		{
			case "Star":
			case "BigStar":
			case "Magnet":
			case "Chalk":
			case "SpeedUp":
			case "Manget":
			case "PlayerMagnetArea":
			case "Barrel":break;
			default:HitCnt++;
				break;
		}
		
	}

	public void SetZeroGravity(float time)
	{
		ZeroGravityTime = time;
	}

	// レーザーアニメーション
	public int LaserAnime()
	{
		// ラインが存在すれば
		if (chalk_line_manager.laser.GetShowFlg())
		{
			// The touch angle comes from acos, which gives 0..180 degrees. It is negated when the
			// touch point is below the body, then shifted by 180 to 0..360, with left at 0 and
			// right at 180.
			Vector3 pos = chalk_line_manager.GetTouchPos();
			// ラジアン
			float radian = Mathf.Acos((pos.x - this.transform.position.x)/Mathf.Sqrt(Mathf.Pow(pos.x-this.transform.position.x,2)+Mathf.Pow(pos.y-this.transform.position.y,2)));

			// 度数法
			float degrees = radian * Mathf.Rad2Deg;	

			// 下を向いているときは-1をかけて-180~-360にする
			if (pos.y < this.transform.position.y)
			{
				degrees *= -1;
			}

			degrees += 180;
			// In tenths of a degree, adding 225 and dividing by 450 rounds to the nearest 45
			// degrees. For example, straight up gives 90, then 270, then 2700, and (2700+225)/450
			// = 6, which is "up"; %8 folds 360 back to "left".
			degrees *= 10;

			string anim = LaserAnimeType[((int)(degrees+225)/450)%8];
			this.image_anime.Play(anim);

			// Returns the sector index, or 0 when no laser shows.
			return ((int)(degrees + 225) / 450) % 8;
		}
		return 0;
	}

	public bool GetFeverFlg()
	{
		return mFeverFlg;
	}

	public void SetFeverFlg(bool _flg)
	{
		mFeverFlg = _flg;
		// Starting fever replaces FreezeAll with freezing only z and rotation, pushes up with 200,
		// and makes the body a trigger without gravity.
		if (_flg)
		{
			PlayerMove(this.transform.up * 200.0f, ForceMode.Force);
			rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			this.gameObject.collider.isTrigger = true;
			rigidbody.useGravity = false;

			mFeverEffect.FeverEffectStart();
			MeshRenderFlg = false;
			this.image_anime.Play("Fever");

			SoundManager.instance.PlayOneShot(19);
		}else{
			// Ending fever queues the body to turn solid once it is clear and gives 5 seconds of
			// invincibility.
			MeshRenderFlg = true;
			image_anime.color = new Color(1, 1, 1, 1);
			this.image_anime.Play("bigcannonjump");
			Invincible(5, true);
		}
	}

	public void OnClickFeverBt()
	{
		// Needs a full gauge (1.0), no cannon and no freeze already set, so a second press during
		// the cut-in does nothing.
		if (CannonFlg == false && CannonBigFlg == false && mFeverGauge.Point >= 1.0f && rigidbody.constraints != RigidbodyConstraints.FreezeAll)
		{
			mesh.enabled = true;
			mFeverGauge.OnClickFeverBt();
			mCutIn.StartCutIn();

			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
	}
	public void StartFever()
	{
		// Same as the button path but without its checks.
		mesh.enabled = true;
		mFeverGauge.OnClickFeverBt();
		mCutIn.StartCutIn();
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}

	public bool GetHitFlg()
	{
		return HitCnt==0;
	}

	void OnTriggerExit(Collider collider)
	{
		if (collider.gameObject.tag == "Wall")
		{
			// Leaving a wall allows the next warp.
			WarpFlg = false;
		}
		switch (collider.gameObject.name)
		{
		case "Star":
		case "BigStar":
		case "Magnet":
		case "Chalk":
		case "SpeedUp":
		case "Manget":
		case "PlayerMagnetArea":
		case "Barrel":break;
		default:HitCnt--;
			break;
		}
		// Keeps the count at zero or above when exits outnumber counted entries.
		if(HitCnt<0)
			HitCnt =0;
	}
}
