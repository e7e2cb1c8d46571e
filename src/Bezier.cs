using UnityEngine;

/// <summary>
/// 3次ベジェ曲線。p0 から p3 へ、制御点は p0+p1 と p3+p2(p1, p2 は始点・終点からのずれ)。
/// </summary>
public class Bezier
{
	public Vector3 p0;
	public Vector3 p1;
	public Vector3 p2;
	public Vector3 p3;

	public Bezier(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
	{
		p0 = v0;
		p1 = v1;
		p2 = v2;
		p3 = v3;
	}

	// t(0〜1)の位置
	public Vector3 GetPointAtTime(float t)
	{
		// p3 は後から書き換えられるので、制御点は毎回求める
		Vector3 c1 = p0 + p1;
		Vector3 c2 = p3 + p2;
		float u = 1.0f - t;
		return p0 * (u * u * u) + c1 * (3.0f * u * u * t) + c2 * (3.0f * u * t * t) + p3 * (t * t * t);
	}
}
