/*
 * Shows frames per second on the TextMeshObject on the same object, recomputed from real time
 * about every half second. For example, 30 frames counted over 0.5 s displays FPS:60.00.
 */
using UnityEngine;

public class FrameRate : MonoBehaviour 
{
    private const float UPDATE_INTERVAL = 0.5f;
    private TextMeshObject text;
    private int frameCount;
    private float fps;
    private float oldTime;

    void Start()
    {
        this.text = this.GetComponent<TextMeshObject>();
        this.frameCount = 0;
        this.fps = 0f;
        this.oldTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        float diffTime = now - this.oldTime;
        if (UPDATE_INTERVAL <= diffTime)
        {
            this.fps = this.frameCount / diffTime;
            this.text.text = "FPS:" + this.fps.ToString("F2");
            this.oldTime = Time.realtimeSinceStartup;
            this.frameCount = 0;
        }

        this.frameCount++;
    }
}
