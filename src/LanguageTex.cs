/*
 * Sets this tk2dSprite's frame once at Start by looking up the sprite name held in Japanese or
 * English, chosen by system language; non-Japanese languages use English.
 */
using UnityEngine;

public class LanguageTex : MonoBehaviour
{
    public string Japanese = string.Empty;
    public string English = string.Empty;
    tk2dSprite sprite;
    void Start()
    {
       sprite = gameObject.GetComponent<tk2dSprite>();

        string lang = Application.systemLanguage.ToString();

        if (lang == "Japanese")
        {
            sprite.spriteId = sprite.GetSpriteIdByName(Japanese);
        }
        else
        {
            sprite.spriteId = sprite.GetSpriteIdByName(English);
        }
    }
}
