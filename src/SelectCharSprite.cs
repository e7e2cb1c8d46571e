/*
 * Switches the attached tk2dSprite between a character's two standing poses by building its sprite
 * name, tints it, and destroys its object on request.
 */
using UnityEngine;

/// <summary>
/// キャラクター選択画面の立ち絵(同じオブジェクトの tk2dSprite)。
/// </summary>
public class SelectCharSprite : MonoBehaviour
{
	static string[] CHAR_NAME = new string[]{"Red", "Blue", "Green", "Yellow", "Pink"};

	// change で2枚目のポーズ(_1)
	public void SetSprite(bool change, int chara)
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		// chara indexes CHAR_NAME, so it must be 0 to 4.
		sprite.spriteId = sprite.GetSpriteIdByName("Stand_" + CHAR_NAME[chara] + (change ? "_1" : "_0"));
	}

	public void SetColor(Color color)
	{
		GetComponent<tk2dSprite>().color = color;
	}

	public void SpriteDelete()
	{
		Destroy(gameObject);
	}
}
