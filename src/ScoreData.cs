/*
 * Builds a short Facebook friend leaderboard. CallScore requests up to friend_max app scores; the
 * callback fills friend_ slots in order, requests each picture, then asks for the player's own
 * score. GetHighScore keeps the larger of that score and the local star total, and cal_score finds
 * the player's rank in friend_ and puts five entries into show_list: slots around the player, or
 * the last four friends plus the player when the player isn't listed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreData {
	int friend_max = 50;
	List<Def.UserData> show_list;
	Def.UserData[] friend_;
	Texture tx_;
	public bool scale_img;
	public int my_score;

	public List<Def.UserData> getShowList(){
		return show_list;
	}
	
	public void init(){
		// friend_ is rebuilt with friend_max fresh entries, and clearData calls this before each
		// fill.
		friend_ = new Def.UserData[friend_max];
		for(int i=0; i<friend_max; i++){
			friend_[i] = new Def.UserData();
		}
		show_list = new List<Def.UserData>();
	}

	public void CallScore(){
		FB.API("/app/scores?fields=score,user.limit("+friend_max+")", Facebook.HttpMethod.GET, callBackScore);
	}

	void callBackScore(FBResult response){
		if(response.Text != null)
		{
			clearData();
			List<object> scoresList = Utils.DeserializeScores(response.Text);
			int i=0;
			// Entries fill slots from 0 in response order; names are cut to 8 characters.
			foreach(object score in scoresList) {
				var entry = (Dictionary<string,object>) score;
				var user = (Dictionary<string,object>) entry["user"];
				friend_[i].id = user["id"].ToString();
				if(user["name"].ToString().Length>8){
					friend_[i].name = user["name"].ToString().Substring(0,8);
				}else{
					friend_[i].name = user["name"].ToString();
				}
				friend_[i].score = entry["score"].ToString();
				
				FB.API(Utils.GetPictureURL(user["id"].ToString(), 64, 64, null), Facebook.HttpMethod.GET, friend_[i].UserPictureCallback);
				i++;
			}
		}
		// The own-score request is made even when the scores response had no text.
		FB.API("/me/scores", Facebook.HttpMethod.GET, GetHighScore);
	}
	
	void GetHighScore(FBResult result)
	{
		if(result.Text == null)
		{
			return;
		}

		var scoresList = Utils.DeserializeScores(result.Text);
		int i = 0;
		foreach(object score in scoresList)
		{
			var entry = (Dictionary<string,object>) score;
			// If several entries come back, the last one's score is kept; with none, i stays 0.
			i = int.Parse(entry["score"].ToString());
		}

		int my_star = Utils.getGameData().star;
		
		// Example: a Facebook score of 12 and 15 local stars gives my_score 15.
		if(i<my_star)
		{
			my_score = my_star;
		}else{
			my_score = i;
		}
		cal_score();
	}

	public void cal_score(){
		// 51 means the player's id was not found in the 50 slots.
		int me_rank=51;
		for(int i=1; i<=friend_max; i++){
			if(friend_[i-1].id==FB.UserId){
				me_rank = i;
				break;
			}
		}
		Def.UserData me = new Def.UserData();
		me.id = FB.UserId;
		if(Utils.GetUserFirstName().Length>8){
			me.name = Utils.GetUserFirstName().Substring(0,8);
		}else{
			me.name = Utils.GetUserFirstName();
		}
		me.score = my_score.ToString();
		me.tx = Utils.GetUserPic();
		
		if(me_rank==51){
			scale_img = true;
		}else{
			scale_img = false;
		}
		show_list = new List<Def.UserData>();
		if(me_rank==51){
			// Slots with an empty id are dropped. Example: 7 filled friends gives first=3, so
			// friends 4 to 7 then the player.
			List<Def.UserData> friends = new List<Def.UserData>(friend_).FindAll(f => f.id != string.Empty);
			int first = friends.Count > 4 ? friends.Count-4 : 0;
			show_list.AddRange(friends.GetRange(first, friends.Count-first));
			show_list.Add(me);
		}else if(me_rank==50 || me_rank==49){
			show_list.Add(friend_[45]);
			show_list.Add(friend_[46]);
			show_list.Add(friend_[47]);
			show_list.Add(friend_[48]);
			show_list.Add(friend_[49]);
		}else if(me_rank==1){
			show_list.Add(friend_[0]);
			show_list.Add(friend_[1]);
			show_list.Add(friend_[2]);
			show_list.Add(friend_[3]);
			show_list.Add(friend_[4]);
		}else if(me_rank==2){
			show_list.Add(friend_[0]);
			show_list.Add(friend_[1]);
			show_list.Add(friend_[2]);
			show_list.Add(friend_[3]);
			show_list.Add(friend_[4]);
		}else{
			// Five slots centred on the player's own friend_ slot: rank 10 shows indexes 7 to 11,
			// ranks 8 to 12.
			show_list.Add(friend_[me_rank-3]);
			show_list.Add(friend_[me_rank-2]);
			show_list.Add(friend_[me_rank-1]);
			show_list.Add(friend_[me_rank]);
			show_list.Add(friend_[me_rank+1]);
		}
	}

	public void clearData(){
		init();
	}

}
