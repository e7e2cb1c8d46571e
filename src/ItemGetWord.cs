/*
 * Shows an item-pickup label. The static methods spawn the ItemGet prefab from Resources. Each
 * instance grows its x scale by SIZE_UP per frame up to 10, then fades by ALPHA_DOWN and destroys
 * itself once alpha reaches 0.
 */
using UnityEngine;

public class ItemGetWord : MonoBehaviour
{
	public const int SPEEDUP = 0;
	public const int MAGNET = 1;
	public const int GAUGEUP = 2;
	public float SIZE_UP = 0.05f;
	public float ALPHA_DOWN = 0.05f;

	private tk2dSprite mTex;
	private static GameObject mObj = null;

	void Start()
	{
		mTex = transform.GetComponent<tk2dSprite>();
	}

	
	void Update() 
	{
		if(transform.localScale.x < 10)
		{
			transform.localScale = new Vector3(transform.localScale.x + SIZE_UP, 10, 10);
		}
		else
		{
			mTex.color = new Color(mTex.color.r, mTex.color.g, mTex.color.b, mTex.color.a - ALPHA_DOWN);
		}
		
		if(mTex.color.a <= 0)
		{
			Destroy(gameObject);
		}
	}

	static public void SetItemGet(Vector3 _pos)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/ItemGet"));
		obj.transform.position = _pos;
	}

	static public void SetItemGet(int _num, GameObject _obj)
	{
		if(mObj != null)
		{
			Destroy(mObj);
		}

		// The label is placed 10 units above the target and parented to it, so it follows the
		// target. _num selects the GetItemSprite_ frame.
		tk2dSprite obj = ((GameObject)Instantiate(Resources.Load("Prefab/ItemGet"))).GetComponent<tk2dSprite>();
		obj.transform.position = new Vector3(_obj.transform.position.x, _obj.transform.position.y + 10, _obj.transform.position.z);
		obj.transform.parent = _obj.transform;

		obj.spriteId = obj.GetSpriteIdByName("GetItemSprite_" + _num);
	}
}
