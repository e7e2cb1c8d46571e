/*
 * Sets the TextMesh text once at start from four inspector strings, chosen by whether the system
 * language is Japanese (any other language gets the English pair) and by the white-mode flag.
 */
using UnityEngine;

public class ChalkGaugeText : MonoBehaviour {

    public string Japanese= string.Empty;
    public string English = string.Empty;

    public string JapaneseWhite = string.Empty;
    public string EnglishWhite = string.Empty;

    TextMesh text_mesh;
	// Use this for initialization
	void Start () {
        text_mesh = this.gameObject.GetComponent<TextMesh>();
        // The enum is compared by its name, so only the exact value Japanese selects the Japanese
        // strings.
        var LanguageStr = Application.systemLanguage.ToString();
        if (LanguageStr == "Japanese")
        {
            if (Define.DEFINE_WHITE_MODE_FLG)
            {
                text_mesh.text = JapaneseWhite;
            }
            else
            {
                text_mesh.text = Japanese;
            }
            
        }
        else
        {
            if (Define.DEFINE_WHITE_MODE_FLG)
            {
                text_mesh.text = EnglishWhite;
            }
            else
            {
                text_mesh.text = English;
            }
            
        }
	}
}
