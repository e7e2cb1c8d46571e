/*
 * Draws a gauge whose width is Point in 0..1. The sub-bar gauge_sub shows PointSub minus a pending
 * CostPoint. Below 0.3, the sub-bar pulses red and GaugeInfo is shown; at zero the gauge slowly
 * refills itself. PlusPoint changes Point, clamps it, and copies the result into PointSub.
 */
using UnityEngine;

public class LineGauge : MonoBehaviour
{
	private Vector3 BasePosition = Vector3.zero;
	private Vector3 Position = Vector3.zero;
	private float MaxPoint = 1.0f;
	private float ColorPlus = 0.01f;
	private float ColorMode = -1f;
	private float Col_gb = 1f;
	private Color NomalColor = new Color(1f, 1f, 1f, 1f);
	private Color DangerColor = new Color(1f, 1f, 1f, 1f);
	
	private float CostPoint;
	private float Size_X;
	private float heal_time;
	private float change_time;
	public float Point = 1.0f;
	public float PointSub = 1.0f;	
	
	public tk2dSprite gauge;
	public tk2dSprite gauge_sub;
	
	public GaugeInfo gauge_info;


	void Start()
	{
		BasePosition = Position = gameObject.transform.position;
	}
	
	
	void FixedUpdate()
	{	
		gauge.gameObject.transform.localScale = new Vector3(Point, 1f, 1f);
		gauge_sub.gameObject.transform.localScale = new Vector3(PointSub - CostPoint, 1f, 1f);
		
		if(Point < 0.3)
		{
			gauge_sub.color = DangerColor;
			change_time += Time.deltaTime * 2;
			ColorPlus = Time.deltaTime * ColorMode;
			// Green and blue swing between about 0.2 and 1 at one unit per second, so each
			// direction of the pulse takes about 0.8 s.
			Col_gb += ColorPlus;
			if(Col_gb >= 1 || Col_gb <= 0.2f)
			{
				ColorMode = ColorMode * -1;
			}
			DangerColor = new Color(1f, Col_gb, Col_gb, 1f);
			
			if(Point > 0)
			{
				gauge_info.Pop(true);
			}
			
			if(Point <= 0)
			{
				gauge_info.Pop(false);
				// heal_time reaches 1 after about 5 s at zero. PlusPoint then adds about 1/30 of
				// the gauge.
				heal_time += Time.deltaTime / 5f;
				if(heal_time >= 1.0f)
				{
					PlusPoint(heal_time / 30f);
					heal_time = 0;
				}
			}
		}
		else
		{
			gauge_sub.color = NomalColor;
			Col_gb = 1f;
			ColorMode = -1f;
			gauge_info.Pop(false);
		}
	}
	
	public void SetCostPoint(float point)
	{
		CostPoint = point;
	}
	
	public float CheckPoint(float point)
	{
		return PointSub - point;
	}
	public float CheckGauge(float point)
	{
		return Point - point;
	}
	
	
	public float PlusPoint(float plus_point)
	{

		// A negative amount drains the gauge, and any part below zero is returned as a negative
		// shortfall. For character 0, Point 0.1 plus -0.3 returns -0.2 and leaves Point at 0.
		float shortfall = 0;
		float plus = 1f;
		if(PlayerPrefs.GetInt("Pref_SelectChar", 0) == 1)
		{
			plus = 1.2f;
		}
		Point += plus_point * plus;
		
		
		if(Point > MaxPoint)
		{
			
			Point = MaxPoint;
		}
		
		if(Point < 0)
		{
			shortfall = Point;
			Point = 0;
		}
		
		// This keeps the sub-bar in step with Point after every change.
		PointSub = Point;
		
		return shortfall;
	}

}
