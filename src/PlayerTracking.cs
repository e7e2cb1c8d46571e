using UnityEngine;

// キャラクター追跡スクリプト
public class PlayerTracking : MonoBehaviour
{
    public Player player;

	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Follows the player's position every frame so the magnet area stays centred on it.
        this.gameObject.transform.position = player.gameObject.transform.position;	
	}
}
