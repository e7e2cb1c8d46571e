/*
 * Starts every TitleMoveAnim in mAnimationObj, in array order, when StartAnime is called.
 */
using UnityEngine;

public class TitleAnimation : MonoBehaviour
{
	public TitleMoveAnim[] mAnimationObj;

	void Update () {
	}

	public void StartAnime()
	{
		for(int i=0;i<mAnimationObj.Length;i++) {
			mAnimationObj[i].StartAnime();
		}
	}

}
