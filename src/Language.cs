/*
 * Sets this object's TextMesh to the Japanese or English string once at Start, by the device's
 * system language; every non-Japanese language gets English.
 */
using UnityEngine;

public class Language : MonoBehaviour
{
	public Font JapanFont;
	public Font EnglishFont;
	public string Japanese = string.Empty;
	public string English = string.Empty;
	TextMesh text_mesh;
	void Start()
	{
		text_mesh = gameObject.GetComponent<TextMesh>();
		
		string lang = Application.systemLanguage.ToString();
		
		if(lang == "Japanese")
		{
			if(JapanFont != null)
			{
				text_mesh.font = JapanFont;
				// The renderer's material must follow the font, because a TextMesh draws its
				// glyphs from that material's texture.
				text_mesh.renderer.material = JapanFont.material;
			}
			text_mesh.text = Japanese;
		}
		else
		{
			//英語
			if(EnglishFont != null)
			{
				text_mesh.font = EnglishFont;
				text_mesh.renderer.material = EnglishFont.material;
			}
			text_mesh.text = English;
		}
	}
}
