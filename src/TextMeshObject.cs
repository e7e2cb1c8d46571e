using UnityEngine;

/// <summary>
/// Text mesh object.
/// </summary>
public class TextMeshObject : MonoBehaviour
{
    /// <summary>
    /// The text mesh.
    /// </summary>
    protected tk2dTextMesh baseObject;

    /// <summary>
    /// Gets the text mesh.
    /// </summary>
    /// <value>The text mesh.</value>
    public tk2dTextMesh textMesh
    {
        // The component is fetched lazily and cached. Unity's overloaded null check refetches it
        // if it was destroyed.
        get
        {
            if (null == baseObject)
            {
                baseObject = this.GetComponent<tk2dTextMesh>();
            }

            return baseObject;
        }
    }

    public string text
    {
        get
        {
            return this.textMesh.text;
        }
        set
        {
            // Appending string.Empty turns a null value into "". Commit applies the change to the
            // mesh.
            this.textMesh.text = value + string.Empty;
            this.textMesh.Commit();
        }
    }

    public Color Color
    {
        get
        {
            return this.textMesh.color;
        }
        set
        {
            this.textMesh.color = value;
        }
    }
}
