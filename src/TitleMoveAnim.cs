/*
 * Runs iTween move, colour and scale tweens on this object when StartAnime is called. Each tween
 * is enabled by its own flag and configured from a serializable settings block. Every call
 * rebuilds that block's Hashtable from the inspector fields and passes it as the iTween argument
 * table.
 */
using UnityEngine;
using System.Collections;

public class TitleMoveAnim : MonoBehaviour
{
	[System.Serializable]
	public class MoveSetting {
		public GameObject		_targetobj;			//相対座標を求めるためのオブジェクト
		public bool				FromORTo;			//Move
		public float			delay;				//遅
		public float			x;					//正で右、負で左へX座標移動
		public float			y;					//正で上、負で下へY座標移動
		public float			useTime;			//移動させる時間
		public iTween.EaseType	easeType = iTween.EaseType.linear;
		public  Hashtable		table = new Hashtable();
	};
	[System.Serializable]
	public class ColorSetting {
		public float			delay;				//遅。第2引数に使っちゃだめ。
		public Color			startColor;			//初期色　初期はα抜き
		public Color			endColor;			//最終色　最終にアルファを指定すると現れたり、消えたりする
		public float			useTime;			//コンバートに使う時間
		public bool				pinponRoop;			//繰り返しをしたいピンポンループをするかをセットする
		public iTween.EaseType	easeType = iTween.EaseType.linear;
		public  Hashtable		table = new Hashtable();
	};
	[System.Serializable]
	public class ScaleSetting {
		public float			delay;				//遅。第2引数に使っちゃだめ。
		public float			x;					//正で右、負で左へスケールを変化
		public float			y;					//正で上、負で下へスケールを変化
		public float			useTime;			//移動させる時間
		public iTween.EaseType	easeType = iTween.EaseType.linear;
		public  Hashtable		table = new Hashtable();
	};

	public bool						MoveFlg;
	public bool						ColorFlg;
	public bool						ScaleFlg;

	public MoveSetting				moveSetting;
	public ColorSetting				colorSetting;
	public ScaleSetting				scaleSetting;

	public void StartAnime()
	{
		if(MoveFlg != false) {
			// A fresh table is needed on each call, because Hashtable.Add throws on a key that
			// already exists and a second StartAnime would otherwise hit that.
			moveSetting.table = new Hashtable();
			if(!moveSetting._targetobj) {
				// An axis set to 0 is left out, so that axis does not move; for example, x 50 with
				// y 0 moves only horizontally.
				if(moveSetting.x!=0)		moveSetting.table.Add("x",  moveSetting.x);
				if(moveSetting.y!=0)		moveSetting.table.Add("y",  moveSetting.y);
				moveSetting.table.Add("time",  moveSetting.useTime);
				moveSetting.table.Add("delay", moveSetting.delay);
				moveSetting.table.Add("easetype", moveSetting.easeType);
				moveSetting.table.Add("islocal", true);
				// With FromORTo false, MoveFrom starts the object at the given values and ends
				// where it was placed; with true, MoveTo goes from its place to the values.
				if(!moveSetting.FromORTo) {
					iTween.MoveFrom(this.gameObject, moveSetting.table);
				}
				else {
					iTween.MoveTo(this.gameObject, moveSetting.table);
				}
			}
			else {
				// With a target, the offsets are this object's world position minus the target's
				// (for example, x 5 and 2 give 3), and MoveTo is used whatever FromORTo says.
				if((gameObject.transform.position.x-moveSetting._targetobj.transform.position.x)!=0)		moveSetting.table.Add("x",  (gameObject.transform.position.x-moveSetting._targetobj.transform.position.x));
				if((gameObject.transform.position.y-moveSetting._targetobj.transform.position.y)!=0)		moveSetting.table.Add("y",  (gameObject.transform.position.y-moveSetting._targetobj.transform.position.y));
				moveSetting.table.Add("time",  moveSetting.useTime);
				moveSetting.table.Add("delay", moveSetting.delay);
				moveSetting.table.Add("easetype", moveSetting.easeType);
				moveSetting.table.Add("islocal", true);
				iTween.MoveTo(this.gameObject, moveSetting.table);
			}
		}
		if(ColorFlg != false) {
			colorSetting.table = new Hashtable();
			// The object needs a tk2dSprite. Its colour is set to startColor at once, so the tween
			// runs from there to endColor.
			transform.GetComponent<tk2dSprite>().color = colorSetting.startColor;
			colorSetting.table.Add("color",   colorSetting.endColor);
			colorSetting.table.Add("time",  colorSetting.useTime);
			colorSetting.table.Add("delay", colorSetting.delay);
			colorSetting.table.Add("easetype", colorSetting.easeType);
			// With pinponRoop set, the colour keeps going back and forth instead of stopping at
			// endColor.
			if(colorSetting.pinponRoop != false) {
				colorSetting.table.Add("looptype", iTween.LoopType.pingPong);
			}
			iTween.ColorTo(this.gameObject, colorSetting.table);
		}
		if(ScaleFlg != false) {
			scaleSetting.table = new Hashtable();
			// A scale of 1 leaves that axis out. ScaleFrom then changes the scale from the given
			// values to the object's current scale.
			if(scaleSetting.x!=1.0f)		scaleSetting.table.Add("x",  scaleSetting.x);
			if(scaleSetting.y!=1.0f)		scaleSetting.table.Add("y",  scaleSetting.y);
			scaleSetting.table.Add("time",  scaleSetting.useTime);
			scaleSetting.table.Add("delay", scaleSetting.delay);
			scaleSetting.table.Add("easetype", scaleSetting.easeType);
			scaleSetting.table.Add("islocal", true);
			iTween.ScaleFrom(this.gameObject, scaleSetting.table);
		}
	}
}
