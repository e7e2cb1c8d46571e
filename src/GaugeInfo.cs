/*
 * Shows or hides this object. It starts hidden, and LineGauge toggles it.
 */
using UnityEngine;

public class GaugeInfo : MonoBehaviour
{
	void Start()
	{
		Pop(false);
	}
	
	void Update()
	{
		
	}
	
	public void Pop(bool flg)
	{
		if(flg)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

}
