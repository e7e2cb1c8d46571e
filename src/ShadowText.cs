/*
 * Turns this object's TextMesh into a drop shadow of its parent's TextMesh, so the object must be
 * a child of one. The first Update copies the parent's font settings, material and text, colours
 * the shadow and places it down-right and slightly behind the parent; flg then skips that setup.
 * Every later frame copies only the text.
 */
using UnityEngine;

public class ShadowText : MonoBehaviour
{
	public enum BlackAndWhite { BLACK,WHITE }  //或る時は黒、ある時は白の影
    TextMesh m_parentTextMesh;
    TextMesh m_shadowTextMesh;
	public BlackAndWhite shadowcolortype = BlackAndWhite.BLACK;
    Color[] shadowcolor = new Color[2] { new Color(0f, 0f, 0f, 0.7f), new Color(1f, 1f, 1f, 0.5f) };

    public float DisplaceShadow = 1f;

	bool flg;

	void Start()
	{
		flg = false;
	}

    // Update is called once per frame
    void Update()
    {
		if(!flg)
		{
			m_parentTextMesh = transform.parent.GetComponent<TextMesh> ();
			m_shadowTextMesh = transform.GetComponent<TextMesh> ();

			// The enum value indexes the array: BLACK (0) gives black at 0.7 alpha, WHITE (1)
			// gives white at 0.5 alpha.
			m_shadowTextMesh.color = shadowcolor [(int)shadowcolortype];
			// At DisplaceShadow 1 the shadow sits 0.45 right and 0.35 down in world units; the
			// extra 0.01 on z puts it behind the parent for a camera looking along +z. Being a
			// child, it follows the parent's later moves.
			m_shadowTextMesh.transform.position = new Vector3 (m_parentTextMesh.transform.position.x + 0.45f * DisplaceShadow, m_parentTextMesh.transform.position.y - 0.35f * DisplaceShadow, m_parentTextMesh.transform.position.z + 0.01f);

			m_shadowTextMesh.fontSize = m_parentTextMesh.fontSize;
			m_shadowTextMesh.anchor = m_parentTextMesh.anchor;
			m_shadowTextMesh.fontStyle = m_parentTextMesh.fontStyle;
			m_shadowTextMesh.alignment = m_parentTextMesh.alignment;
			m_shadowTextMesh.text = m_parentTextMesh.text;
			m_shadowTextMesh.font = m_parentTextMesh.font;
			m_shadowTextMesh.renderer.material = m_parentTextMesh.renderer.material;
			flg = true;
		}
		// Only the text is kept in sync; colour, size or font changes on the parent after setup do
		// not reach the shadow.
		m_shadowTextMesh.text = m_parentTextMesh.text;
    }

}
