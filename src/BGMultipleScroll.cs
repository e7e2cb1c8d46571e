/*
 * Moves this background layer by a share of the camera's vertical movement since the last frame,
 * and destroys the layer once the camera is more than half its height (56.8 units) above it.
 * Nothing moves while the player is in the result state. The camera position from the previous
 * frame is kept in CriteriaPosition and refreshed at the end of each Update.
 */
using UnityEngine;

public class BGMultipleScroll : MonoBehaviour {

    public GameObject camera_object;
    private Vector3 CriteriaPosition;
    private float startpos;
    private float Size_X = 113.6f;
    private float Size_Y = 113.6f;
    public bool Scroll = true;
    public float Decele = 2;
    
    public Player player;
	// Use this for initialization
	void Start () {
        CriteriaPosition = camera_object.transform.position;
        startpos = CriteriaPosition.y + 2;
    }
	
	// Update is called once per frame
	void Update () {
        Vector3 targetPos = camera_object.transform.position;
        // With Decele at 2, a camera rise of 1 unit moves the layer up 0.5 units, so the layer
        // trails the camera.
        float ScrollSpeed = (targetPos.y - CriteriaPosition.y) / Decele;
        float pos = 0;

        // No scrolling once the player is in the result state.
        if (player.PlayerState == Player.STATE_RESULT)
        {
            return;
        }
        pos = camera_object.transform.position.y - this.gameObject.transform.position.y;

        if (pos > (Size_Y / 2))
        {
            Destroy(this.gameObject);
        }
        if (Scroll)
        {
            this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x,
                                                    this.gameObject.transform.position.y + ScrollSpeed, this.gameObject.transform.position.z);
        }
        CriteriaPosition = camera_object.transform.position;
	}
}
