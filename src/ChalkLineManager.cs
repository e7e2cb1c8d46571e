/*
 * Turns a press, drag and release into a chalk line. MouseButtonDown records the world-space press
 * point in a helper object and spawns a preview line. While the press is held, InTouch computes
 * length, angle and midpoint from the press point to the cursor and reports the cost to the gauge.
 * Update applies these values to the preview each frame and aims the laser from an offset near the
 * player to the cursor. MouseButtonUp creates the permanent line if it is long enough, charges the
 * gauge and removes the preview and helper. touch_flg, set only by an accepted press, gates the
 * other two gesture methods.
 */
using UnityEngine;

public class ChalkLineManager : MonoBehaviour {

    public LineGauge line_gauge;
    public Camera camera;
    public TouchAndMouse touch_and_mouse;
    public ChalkLine chalk_model;
    public LaserEffect laser;
    
    /// <summary>
    /// Line length in world units, also used as the sprite's x scale; the gauge cost is Scale /
    /// 1000.
    /// </summary>
    private float Scale = 0; 
    private float Angle = 0;
    private const float LINE_THICKNESS = 1.0f;
    static float waru = 10;
    private Vector3 CreateModelPos = Vector3.zero;
    private GameObject touch_pos_object;
    private ChalkLine chalk_prototype = null;

    //プレイヤーのデータ
    public Player mPlayer;

    public bool touch_flg = false;

    /// <summary>
    /// Laser start offsets from the player's position, indexed first by the selected character
    /// (Pref_SelectChar) and then by the value of mPlayer.LaserAnime(). There are five rows of
    /// eight entries.
    /// </summary>
    static Vector2[][] LaserEndPos = new Vector2[][]{

        new Vector2[]
        {
            new Vector2(-3.0f,-0.75f),
            new Vector2(-2.5f,-2.2f),
            new Vector2(-1.4f,-2.85f),
            new Vector2(2.5f,-2.2f),
            new Vector2(3.0f,-0.75f),
            new Vector2(2.8f,1.5f),
            new Vector2(-1.6f,0.1f),
            new Vector2(-2.8f,1.5f)
        },
        new Vector2[]
        {
            new Vector2(-2.6f,-1.0f),
            new Vector2(-2.5f,-2.0f),
            new Vector2(-1.4f,-2.85f),
            new Vector2(2.5f,-2.0f),
            new Vector2(2.6f,-1.0f),
            new Vector2(3.0f,2.4f),
            new Vector2(-1.6f,0.1f),
            new Vector2(-3.0f,2.4f)
        },

        new Vector2[]
        {
            new Vector2(-3.0f,-0.3f),
            new Vector2(-2.5f,-1.7f),
            new Vector2(-1.6f,-2.0f),
            new Vector2(2.5f,-1.7f),
            new Vector2(3.0f,-0.3f),
            new Vector2(3.0f,1.7f),
            new Vector2(-1.6f,1.2f),
            new Vector2(-3.0f,1.7f)            
        },

         new Vector2[]
        {
            new Vector2(-5.0f,2.0f),
            new Vector2(-5.1f,-1.4f),
            new Vector2(-4.2f,-3.1f),
            new Vector2(5.1f,-1.4f),
            new Vector2(5.0f,2.0f),
            new Vector2(3.3f,4.7f),
            new Vector2(-4.0f,3.5f),
            new Vector2(-3.3f,4.7f)
        },
        new Vector2[]
        {
            new Vector2(-2.8f,-0.46f),
            new Vector2(-2.8f,-1.7f),
            new Vector2(-1.4f,-2.5f),
            new Vector2(2.8f,-1.7f),
            new Vector2(2.8f,-0.46f),
            new Vector2(2.7f,0.7f),
            new Vector2(-1.6f,0.7f),
            new Vector2(-2.7f,0.7f)
        }

    };

    /// <summary>
    /// The last animation index read while a preview exists, reused for the laser offset when no
    /// preview exists; it starts at 0.
    /// </summary>
    int LastAnime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (chalk_prototype != null)
        {
            chalk_prototype.transform.localScale = new Vector3(Scale, 1, 1);
            // The preview sits 20 units further along z than committed lines, which are placed at
            // the manager's own z.
            chalk_prototype.transform.position = new Vector3(CreateModelPos.x, CreateModelPos.y, this.gameObject.transform.position.z + 20);
            Quaternion quat = Quaternion.Euler(0, 0, Angle);
            chalk_prototype.transform.rotation = quat;
            // The preview is itself a ChalkLine, so its own fade still runs and destroys it after
            // 700 physics steps if held that long. This line only replaces its alpha with 0.5 each
            // frame.
            chalk_prototype.sprite.color = new Color(chalk_prototype.sprite.color.r, 
                chalk_prototype.sprite.color.g, chalk_prototype.sprite.color.b, 0.5f);
            int CurrentChara = PlayerPrefs.GetInt("Pref_SelectChar", 0);
            LastAnime = mPlayer.LaserAnime();
            // If the player is gone while drawing, the preview is destroyed and the laser is
            // hidden. touch_flg stays set, and MouseButtonUp finds the preview gone.
            if(!mPlayer.gameObject.activeSelf)
            {
                laser.Show(false);
                Destroy(chalk_prototype.gameObject);
            }
            Vector3 lasertrans = new Vector3(mPlayer.transform.position.x + LaserEndPos[CurrentChara][LastAnime].x,
                                                                                                        mPlayer.transform.position.y + LaserEndPos[CurrentChara][LastAnime].y,
                                                                                                        mPlayer.transform.position.z - 1f);
            // The laser ends at the cursor in world space and starts one unit nearer in z than the
            // player.
            laser.SetLaserPos(camera.ScreenToWorldPoint(Input.mousePosition));
            laser.SetLaserStartPos(lasertrans);
        }
        else{
            int CurrentChara = PlayerPrefs.GetInt("Pref_SelectChar", 0);
            // With no preview, the laser keeps tracking but stays hidden.
            Vector3 lasertrans = new Vector3(mPlayer.transform.position.x + LaserEndPos[CurrentChara][LastAnime].x,
                                                                                                        mPlayer.transform.position.y + LaserEndPos[CurrentChara][LastAnime].y,
                                                                                                        mPlayer.transform.position.z - 1f);
            laser.SetLaserPos(camera.ScreenToWorldPoint(Input.mousePosition));
            laser.SetLaserStartPos(lasertrans);
            laser.Show(false);
        }
	}

    public void MouseButtonDown()
    {
        // A press is refused when the gauge is empty, the game is paused, the player's rigidbody
        // is fully frozen or fever is active. touch_flg false then turns InTouch and MouseButtonUp
        // into no-ops.
        if (line_gauge.Point <= 0 || touch_and_mouse.pause.PauseFlg == true || mPlayer.rigidbody.constraints == RigidbodyConstraints.FreezeAll || mPlayer.GetFeverFlg() == true)
        {
            touch_flg = false;
            return;
        }
        touch_flg = true;
        Scale = 0;

        Vector3 MousePos = Input.mousePosition;

        Vector3 TargetPos = camera.ScreenToWorldPoint(MousePos);

        touch_pos_object = new GameObject("TouchPosition");
        //●クリックした点
        touch_pos_object.transform.position = TargetPos;
        // Parenting keeps the anchor's world position now, but it then follows touch_and_mouse if
        // that object moves.
        touch_pos_object.transform.parent = touch_and_mouse.transform;
        //●つくる棒
        chalk_prototype = (ChalkLine)Instantiate(chalk_model, touch_pos_object.transform.position, new Quaternion());
        chalk_prototype.transform.parent = this.gameObject.transform;
        // CreateModelPos still holds the previous gesture's midpoint until InTouch runs, and the
        // zero scale keeps the preview invisible meanwhile.
        chalk_prototype.transform.position = CreateModelPos;

        tk2dSprite sprite_object = chalk_prototype.transform.GetComponent<tk2dSprite>();
        // The sprite name carries the character index; for example, character 2 selects
        // "stick_base_2".
        sprite_object.spriteId = sprite_object.GetSpriteIdByName("stick_base_" + PlayerPrefs.GetInt("Pref_SelectChar", 0));
        chalk_prototype.transform.localScale = new Vector3(Scale, 1, 1);

        //レーザーを表示
        if (mPlayer.gameObject.activeSelf)
        {
            laser.Show(true);
        }
        
    }

    public void MouseButtonUp()
    {
        if (touch_flg == false)
        {
            return;
        }
        // Releases of 4 units or shorter create no line and cost nothing.
        if (Scale > 4)
        {
            SoundManager.instance.PlayOneShot(4);

            ChalkLine chalk_line = (ChalkLine)Instantiate(chalk_model, new Vector3(CreateModelPos.x, CreateModelPos.y, this.gameObject.transform.position.z), new Quaternion());
            chalk_line.transform.parent = this.gameObject.transform;

            chalk_line.transform.localScale = new Vector3(Scale, 1, 1);
            Quaternion quat = Quaternion.Euler(0, 0, Angle);

            chalk_line.transform.rotation = quat;


            tk2dSprite sprite_object = chalk_line.transform.GetComponent<tk2dSprite>();
            sprite_object.spriteId = sprite_object.GetSpriteIdByName("stick_base_" + PlayerPrefs.GetInt("Pref_SelectChar", 0));

            // Example: a 20-unit line costs 0.02. When PlusPoint returns a nonzero value, the new
            // line's life is cut to 40 percent.
            float shortfall = line_gauge.PlusPoint(-(Scale / 1000));
            if (shortfall != 0)
            {
                chalk_line.SetLifeTime(0.4f);
            }
        }
        if (chalk_prototype != null)
        {
            Destroy(chalk_prototype.gameObject);
        }
        // The anchor is destroyed on every accepted release, whether or not a line was made.
        Destroy(touch_pos_object.gameObject);
        laser.Show(false);

    }

    public void InTouch()
    {
        if (touch_flg == false)
        {
            return;
        }
            Vector3 MousePos = camera.ScreenToWorldPoint(Input.mousePosition);

            // Planar distance that ignores z; for example, a press at (0,0) and a cursor at (3,4)
            // gives 5.
            float distance = Mathf.Sqrt((touch_pos_object.transform.position.x - MousePos.x) * (touch_pos_object.transform.position.x - MousePos.x) +
                                                                (touch_pos_object.transform.position.y - MousePos.y) * (touch_pos_object.transform.position.y - MousePos.y));
            Scale = distance;
            
            if (line_gauge.CheckPoint(Scale / 1000) < 0)
            {
                Scale -= line_gauge.CheckPoint(Scale / 1000);
            }
            // Reports the pending cost of the current length to the gauge on every call.
            line_gauge.SetCostPoint(Scale / 1000);
            
            Vector3 sa = MousePos - touch_pos_object.transform.position;
            // Vector3.Angle is unsigned (0 to 180), so the sign is taken from y; for example, sa
            // of (0,-1) gives 90, which becomes -90.
            Angle = Vector3.Angle(new Vector3(1, 0, 0), sa);
            if (sa.y < 0)
            {
                Angle = -Angle;
            }
            // The line is centred between the press point and the cursor; for example, (0,0) and
            // (3,4) give (1.5,2).
            CreateModelPos = touch_pos_object.transform.position + (sa / 2);
    }

    public void ChalkAllDelete()
    {
        // Every child is expected to carry a ChalkLine, and a live preview is a child too, so it
        // also switches to eraser speed.
        for (int i = 0; i < this.gameObject.transform.GetChildCount(); i++)
        {
            ChalkLine chalk_line = this.gameObject.transform.GetChild(i).GetComponent<ChalkLine>();
            chalk_line.EraserDelete();
        }
    }

    /// <summary>
    /// Returns null when no preview exists; this includes a destroyed preview, because Unity's null
    /// comparison treats it as null.
    /// </summary>
    public ChalkLine GetChalkPrototype()
    {
        return chalk_prototype;
    }

    public Vector3 GetTouchPos()
    {
        return camera.ScreenToWorldPoint(Input.mousePosition);
    }
}
