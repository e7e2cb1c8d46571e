/*
 * Chooses the background material once at start, then recycles this tile by moving it up three
 * tile heights whenever the camera is more than half a tile height above it.
 */
using UnityEngine;

public class BackGround : MonoBehaviour {

    public GameObject camera_object;
    public Player player;
    public Material normal_material, ex_material,white_material;

    MeshRenderer mesh_renderer;

    private float Size_X = 113.6f;
    private float Size_Y = 113.6f;
	// Use this for initialization
	void Start () {
        mesh_renderer = GetComponent<MeshRenderer>();

        // White mode overrides the game mode, and any unrecognised mode also gets the white
        // material.
        if (!Define.DEFINE_WHITE_MODE_FLG)
        {
            if (Define.GAME_MODE == Define.DEFINE_NORMAL_MODE)
            {
                 mesh_renderer.material = normal_material;
            }
            else if (Define.GAME_MODE == Define.DEFINE_EASY_MODE)
            {
                mesh_renderer.material = normal_material;
            }
            else if (Define.GAME_MODE == Define.DEFINE_EX_MODE)
            {
                mesh_renderer.material = ex_material;
            }
            else
            {
                mesh_renderer.material = white_material;
            }
        }
        else
        {
            mesh_renderer.material = white_material;
        }
    }
	
	// Update is called once per frame
	void Update () {
        float pos = 0;

        if(player.PlayerState == Player.STATE_RESULT){
            return;
        }

        pos = camera_object.transform.position.y - this.gameObject.transform.position.y;

        
        // Example: tile at y 0 and camera at y 60 gives pos 60, which is above 56.8, so the tile
        // moves to y 340.8.
        if (pos > (Size_Y/2))
        {
            this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 
                                                        this.gameObject.transform.position.y + Size_Y * 3, this.gameObject.transform.position.z);
        }
	}
}
