/*
 * Cross-fades between two sprite pairs, each with a back layer and a building layer, to cycle the
 * backdrop through three textures. BackGroundChange flips the target pair, advances TextureNo
 * modulo 3, and activates and reskins the target pair. FixedUpdate then raises the target's alpha
 * and lowers the other's by 0.002 per physics step, so a full fade takes 500 steps. The second
 * sprite of each pair copies the first one's alpha. Calls made during a fade are ignored.
 */
using UnityEngine;

public class ChangeBackGround : MonoBehaviour {

    bool mChangeFlg;
    int mNowSprite;

    private const float ALPHA_SPEED = 0.002f;

    public tk2dSprite[] sprite;
    public tk2dSprite[] sprite2;

    private int TextureNo = 0;
    
    // Use this for initialization
	void Start () {
        sprite[0].spriteId = sprite[0].GetSpriteIdByName("back_layer03");
        sprite[1].spriteId = sprite[1].GetSpriteIdByName("billding_00");

        sprite2[0].gameObject.SetActive(false);
        sprite2[1].gameObject.SetActive(false);

        // sprite2 starts fully transparent, so the first fade brings it up from 0.
        sprite2[0].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        sprite2[1].color = sprite2[0].color;
        mNowSprite = 0;

        mChangeFlg = false;

        TextureNo = 0;
    }
	
	void FixedUpdate () {

        if (mChangeFlg == true)
        {
            if (mNowSprite == 0)
            {
                sprite[0].color = new Color(1.0f, 1.0f, 1.0f, sprite[0].color.a+ALPHA_SPEED);
                sprite2[0].color = new Color(1.0f, 1.0f, 1.0f, sprite2[0].color.a-ALPHA_SPEED);

                if (sprite[0].color.a >= 1f)
                {
                    sprite[0].color = new Color(1.0f, 1.0f, 1.0f, 1f);
                    sprite2[0].color = new Color(1.0f, 1.0f, 1.0f, 0f);
                    mChangeFlg = false;

                    // Fading back to the first pair deactivates both sprite2 objects, but in the
                    // other direction only sprite[0] is deactivated and sprite[1] stays active at
                    // alpha 0.
                    sprite2[0].gameObject.SetActive(false);
                    sprite2[1].gameObject.SetActive(false);
                }

                sprite[1].color = sprite[0].color;
                sprite2[1].color = sprite2[0].color;

            }
            else
            {

                sprite2[0].color = new Color(1.0f, 1.0f, 1.0f, sprite2[0].color.a+ALPHA_SPEED);
                sprite[0].color = new Color(1.0f, 1.0f, 1.0f, sprite[0].color.a-ALPHA_SPEED);

                if (sprite2[0].color.a >= 1f)
                {
                    sprite2[0].color = new Color(1.0f, 1.0f, 1.0f, 1f);
 
                    sprite[0].color = new Color(1.0f, 1.0f, 1.0f, 0f);
                    mChangeFlg = false;

                    sprite[0].gameObject.SetActive(false);
                }

                sprite[1].color = sprite[0].color;
                sprite2[1].color = sprite2[0].color;
            }
        
        
        }

	}

    public void BackGroundChange()
    {
        if(mChangeFlg == true){
            return;
        }

        mChangeFlg = true;
        mNowSprite = mNowSprite == 0 ? 1 : 0;

        //テクスチャを3種類の何れかに切り替え
        TextureNo++;
        // The sequence is 0, 1, 2, 0; for example, 1 selects "back_layer04" and "billding_01".
        TextureNo = TextureNo % 3;
        Debug.Log("edaDIS_" + TextureNo);

        if (mNowSprite == 0)
        {
            sprite[0].gameObject.SetActive(true);
            sprite[0].spriteId = sprite[0].GetSpriteIdByName("back_layer0" + (3 + TextureNo));
            sprite[1].spriteId = sprite[1].GetSpriteIdByName("billding_0" + TextureNo);
        }
        else {
            sprite2[0].gameObject.SetActive(true);
            sprite2[0].spriteId = sprite2[0].GetSpriteIdByName("back_layer0" + (3 + TextureNo));
            sprite2[1].gameObject.SetActive(true);
            sprite2[1].spriteId = sprite2[1].GetSpriteIdByName("billding_0" + TextureNo);
        }

    }
}
