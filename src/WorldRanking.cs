/*
 * Shows the world ranking rows only while TitleBase is in the world ranking state. It fills them
 * once from a comma-separated string read from the Android activity.
 */
using UnityEngine;

public class WorldRanking : MonoBehaviour
{
	public WorldRankData[] rank_data_list;

	public TitleBase title_base;



	public bool SetRankingFlg;


	string language;

	// Use this for initialization
	void Start ()
	{
		language = Application.systemLanguage.ToString();
	}


	void Update ()
	{
		if(title_base.SceneState == TitleBase.SCENE_WORLD_RANKING){
			// The first row stands for all rows, so rank_data_list must not be empty.
			if(!rank_data_list[0].gameObject.activeSelf){

				for(int i=0;i<rank_data_list.Length;i++){
					rank_data_list[i].gameObject.SetActive(true);
				}
			}


			if(!SetRankingFlg){

				// Data is requested every frame until a row is filled, and only while the Java
				// GetAccessFlg call returns false.
				if (!title_base.activity.Call<bool>("GetAccessFlg")) {

					StartWorldRanking(title_base.activity.Call<string>("GetRankingData"));
				}
			}
		}
		else{
			if(rank_data_list[0].gameObject.activeSelf){

				for(int i=0;i<rank_data_list.Length;i++){
					rank_data_list[i].gameObject.SetActive(false);
				}
			}
		}
	}

	void StartWorldRanking(string world_rank)
	{
		// A null result leaves SetRankingFlg false, so Update asks again on the next frame.
		if(world_rank == null)return;

		string[] rank_array = world_rank.Split(',');

		for(int i=0;i<rank_array.Length;i++){
			if(rank_array[i] == null){
				break;
			}

			if(i >= rank_data_list.Length){
				break;
			}



			// Each entry is a score then a name, separated by a space. For example, "1500 abc" at
			// i 0 becomes 1st, abc and 1500pt, and an entry with no space fails at n[1].
			string [] n = rank_array[i].Split( ' ' );


			// Suffixes follow the zero-based index, so rank 1 gets st, 2 gets nd and 3 gets rd,
			// while ranks 11 to 13 stay th because indexes 10 to 12 are not listed.
			string int_string = "th";

			//0
			if(i==0 || i==20 || i==30 || i==40 || i==50 || i==60 || i==70 || i==80 || i==90 || i==100 ||
			   i==120 || i==130 || i==140 || i==150 || i==160 || i==170 || i==180 || i==190){

				int_string = "st";
			}
			//1
			if(i==1 || i==21 || i==31 || i==41 || i==51 || i==61 || i==71 || i==81 || i==91 || i==101 ||
			   i==121 || i==131 || i==141 || i==151 || i==161 || i==171 || i==181 || i==191){
				
				int_string = "nd";
			}
			//2
			if(i==2 || i==22 || i==32 || i==42 || i==52 || i==62 || i==72 || i==82 || i==92 || i==102 ||
			   i==122 || i==132 || i==142 || i==152 || i==162 || i==172 || i==182 || i==192){
				
				int_string = "rd";
			}






			rank_data_list[i].SetRankData((i+1)+int_string,n[1],n[0]+"pt");

			// This is set once any row is filled, which stops further requests from Update.
			SetRankingFlg = true;
		}
	}
}
