/*
 * Tints this object's TextMesh once at Start; col gives each channel on a 0–255 scale divided by
 * 255, with alpha 1.
 */
using UnityEngine;

//オレンジにする
public class SetTextMeshColor : MonoBehaviour
{
    private TextMesh mesh;

    private Color col = new Color(200f / 255f, 60f / 255f, 20f / 255f);

    // Use this for initialization
    void Start()
    {
        mesh = transform.GetComponent<TextMesh>();

        mesh.color = col;

    }

}
