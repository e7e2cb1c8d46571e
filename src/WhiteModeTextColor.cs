/*
 * Colours this TextMesh's material once at Start from Define.DEFINE_WHITE_MODE_FLG: normal_color
 * when false, white_color when true; later flag changes do not recolour it.
 */
using UnityEngine;

public class WhiteModeTextColor : MonoBehaviour
{
	public Color normal_color = new Color(1f, 1f, 1f, 1f);
	public Color white_color = new Color(0, 0, 0, 1);
	private TextMesh text_mesh;
	void Start()
	{
		text_mesh = gameObject.GetComponent<TextMesh>();
        //通常モード
        if (!Define.DEFINE_WHITE_MODE_FLG)
        {
			text_mesh.renderer.material.color = normal_color;
			
		}
		else
		{
			text_mesh.renderer.material.color = white_color;
		}
	}
	void Update()
	{
	}
}
