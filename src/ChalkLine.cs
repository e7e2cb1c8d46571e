/*
 * A chalk line that fades out and then destroys itself. LifeTime starts at 70 and drops each
 * physics step by a rate set by state, and the sprite alpha is LifeTime / 70. Touching the Player
 * raises the rate to 1, and an eraser request raises it to 2.3.
 */
using UnityEngine;

public class ChalkLine : MonoBehaviour {

    float LifeTime = 70;
    public float LifeSpeed = 0.1f;
    private bool DeleteFlg = false;
    public bool EraserDeleteFlg = false;
	// Use this for initialization
	void Start () {
        
	}
	
	void FixedUpdate () {
        

        // The eraser takes precedence over player contact, and the rate is re-chosen every step.
        if (EraserDeleteFlg)
        {
            Debug.Log("?????????");
            LifeSpeed = 2.3f;
        }
        else if (DeleteFlg)
        {
            
            LifeSpeed = 1;
        }
        else
        {
            LifeSpeed = 0.1f;
        }
        if(LifeTime > 0){
            LifeTime -= LifeSpeed;
        }
        else
        {
            Destroy(this.gameObject);
        }
        if(!Define.DEFINE_WHITE_MODE_FLG){
            sprite.color = new Color(1, 1, 1, LifeTime / 70);
        }else{
            sprite.color = new Color(0, 0, 0, LifeTime / 70);
        }

	}

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "Player")
            {
                DeleteFlg = true;
            }

        
    }

    public void EraserDelete()
    {
        EraserDeleteFlg = true;
    }

    /// <summary>
    /// Example: SetLifeTime(0.4f) cuts 70 to 28, so at the resting rate of 0.1 the line lasts 280
    /// steps instead of 700.
    /// </summary>
    public void SetLifeTime(float per)
    {
        LifeTime *= per;
    }

    public tk2dSprite sprite;
}
