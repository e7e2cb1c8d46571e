/*
 * Shows one randomly chosen tip on six text meshes and slides the panel onto a marker. Start picks
 * a row from the Japanese or English table by system language and fills the lines. Update then
 * moves the object along a curve rebuilt each frame from TipsPosition until its parameter t
 * reaches 1.
 */
using UnityEngine;


public class Tips : MonoBehaviour {

	Bezier myBezier;

	float t;

	public GameObject TipsPosition;

	bool move_end;

	public TextMesh[] text_text;

	/// <summary>
	/// This must match the row count of both tip tables, because it is the exclusive upper bound of
	/// the random row index.
	/// </summary>
	int TipsNum = 12;

	string language;

	public SoundManager sound_manager;

	public TitleBase title_base;


	/// <summary>
	/// Each row is one tip of six strings, one per text mesh, and an empty string leaves that line
	/// blank. Both tables must keep the same shape, because the same row and column index reads
	/// either one.
	/// </summary>
	string[,] tips_text_japanese = {{"Tips その1","チョークは使い","すぎるとすぐに","なくなっちゃうぞ。","慎重に使おう！",""},
									{"Tips その2","星をたくさん","集めるとスコア","が高くなるぞ！","出来るだけ集め","よう！"},
									{"Tips その3","スコアは5つまで","ランキングに記録","されるぞ。","確認してみよう！",""},
									{"Tips その4","足場の角度で","ジャンプの方向が","変わるぞ！","うまく障害物を","避けよう！"},
									{"Tips その5","大砲を使うと一気に","高度を稼げるぞ。","見つけたら入って","みよう！",""},
									{"Tips その6","大砲か羽根を","使った後は少しの","時間だけ無敵に","なるぞ！",""},
									{"Tips その7","マグネットを使うと","取れない位置の","星も集めれるぞ！","活用しよう！",""},
									{"Tips その8","最長記録の位置に","線が引かれるぞ！","記録更新目指して","頑張ろう！",""},
									{"Tips その9","右下のサウンド設定","から、オン/オフを","切り替えれるぞ！","",""},
									{"Tips その10","わからない事は","ヘルプを確認し","よう！","右下のボタンから","見られるぞ！"},
									{"Tips その11","チョークが残り","少ないときは","ゲージが赤くなり","メッセージが出るぞ！","注意して進もう！"},
									{"Tips その12","ワールドランキング","が見られるぞ！","チョークを極めて","世界の頂点を","目指せ！"},
	};
	string[,] tips_text_english = {{"①Tips","Don't over use","the chalk! Try","to Conserve the","chalk as much","as you can!"},
									{"②Tips","More stars,","the higher score.","Collect more","stars for higher","score!"},
									{"③Tips","Your top five","score will be","recorded.","Check it out!",""},
									{"④Tips","The direction","of a jump","changes at","the angle of","a scaffold."},
									{"⑤Tips","Use the cannon","to gain more","altitude.","",""},
									{"⑥Tips","Become invincible","for a short Peri","od of time after","using feather or","cannon."},
									{"⑦Tips","Magnet item can","help you get","the stars you","normally can't","reach!"},
									{"⑧Tips","Line is drawn","at the position","of the longest","record.",""},
									{"⑨Tips","Turn On/Off","the sound from","setting option.","",""},
									{"⑩Tips","Question checks","a help!","It sees from","a lower right","button!"},
									{"⑪Tips","When there is","little chalk, a","gauge becomes","red and a message","comes out."},
									{"⑫Tips","Check out the","world ranking","list.","Master the use","of chalk!"},
	};


	// Use this for initialization
	void Start () {

		language = Application.systemLanguage.ToString();


		// Integer Random.Range excludes the maximum, so rand is 0 to 11 for twelve rows.
		int rand =Random.Range(0,TipsNum);

		// text_text needs at least six entries; each gets a dark grey colour and the matching
		// column of the chosen row.
		for(int i=0;i<6;i++){
			text_text[i].renderer.material.color = new Color(0.2f,0.2f,0.2f,1.0f);
			if(language == "Japanese"){
				text_text[i].text = tips_text_japanese[rand,i];
			}else{
				text_text[i].text = tips_text_english[rand,i];
			}
		}
	}


	void Update () {
		if(!move_end){
			Vector3 LPos = TipsPosition.transform.position;
			LPos.y -= 100.0f;

			// The curve is rebuilt every frame from the marker's current position, running from a
			// point 100 units below it to the marker itself.
			myBezier = new Bezier(LPos,Vector3.right*30.0f,Vector3.right*30.0f,TipsPosition.transform.position);
			
			Vector3 my_pos = myBezier.GetPointAtTime(t);
			transform.position=my_pos;
			
			// t grows by 0.05 per frame, so the slide takes about twenty frames; once t reaches 1
			// it is clamped and move_end stops further updates.
			if(t<1.0f){
				t+=0.05f;
			}
			else{
				t=1.0f;
				move_end = true;
			}
		}
	}
}
