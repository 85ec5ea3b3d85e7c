/*
 * Fills a leaderboard panel made of numbered slots with names, pictures and scores. init chooses
 * the bottom or right panel from mode, activates it, then shows the guest entry when the Facebook
 * SDK is not initialized or the user is logged out, and the loaded score list otherwise. ShowGuest
 * and UpdateShowScore both work on the panel that init stores, so init must run first. Start calls
 * it only when start is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowScore : MonoBehaviour {
	public enum showMode {
		RIGHT,
		BOTTOM
	};
	public showMode mode;
	
	Texture guest;
	
	private GameObject show;
	
	public bool start = true;
	
	public void init() {
		guest = Resources.Load("_ui/guest") as Texture;
		
		if( mode == showMode.BOTTOM ) {
			show = transform.Find("bottom").gameObject;
			show.gameObject.SetActive(true);
		} else {
			show = transform.Find("right").gameObject;
			show.gameObject.SetActive(true);
		}
		
		if( !FBInit.fb_init || !FB.IsLoggedIn ) {
			ShowGuest();
		}else {
			UpdateShowScore();
		}
	}
	
	void Start () {
		if(start){
			init();
		}
	}
	
	public void ShowGuest() {
		show.transform.Find("3").gameObject.SetActive(true);
		show.transform.Find("3").Find("name").GetComponent<TextMesh>().text = Utils.default_user_name;
		show.transform.Find("3").Find("pic").GetComponent<ClipMesh>().UpdateTexture(guest);
		show.transform.Find("3").Find("score").GetComponent<TextMesh>().text = Utils.getGameData().star.ToString();
		show.transform.Find("3").localPosition = new Vector3(show.transform.Find("3").localPosition.x, show.transform.Find("3").localPosition.y, 0);
	}
	
	public void UpdateShowScore() {
		if(show == null) { return; }
		List<Def.UserData> load_data = Global.getInst.getScoreData().getShowList();
		
		if(load_data.Count > 0) {
			
			// Counts the entries whose id is not empty; the loop below fills that many slots.
			int my_stat = 0;
			for(int i=0;i<load_data.Count;i++) {
				if(load_data[i].id != string.Empty) {
					my_stat ++;
				}
			}
			
			// Slots are children named "1", "2" and so on, and idx centres short lists. One entry
			// goes to slot 3, two go to slots 2–3, three go to slots 2–4, and four or more start
			// at slot 1. Entries are always taken from the front of the list.
			for(int j=0;j<my_stat;j++) {
				int idx = 0;
				if(my_stat==1) {
					idx = 2;
				}else if(my_stat == 2) {
					idx = 1;
				}else if(my_stat == 3) {
					idx = 1;
				}
				
				show.transform.Find((idx+j+1).ToString()).gameObject.SetActive(true);
				show.transform.Find((idx+j+1).ToString()).Find("name").GetComponent<TextMesh>().text = load_data[j].name;
				// The signed-in user's own picture is halved in width and height only when
				// scale_img is set, and their score is taken from my_score rather than from the
				// list entry.
				if(load_data[j].id == FB.UserId && Global.getInst.getScoreData().scale_img){
					show.transform.Find((idx+j+1).ToString()).Find("pic").GetComponent<ClipMesh>()._W = 0.5f;
					show.transform.Find((idx+j+1).ToString()).Find("pic").GetComponent<ClipMesh>()._H = 0.5f;
				}
				show.transform.Find((idx+j+1).ToString()).Find("pic").GetComponent<ClipMesh>().UpdateTexture(load_data[j].tx);
				if(load_data[j].id == FB.UserId){
					show.transform.Find((idx+j+1).ToString()).Find("score").GetComponent<TextMesh>().text = Global.getInst.getScoreData().my_score.ToString();
				}else{
					show.transform.Find((idx+j+1).ToString()).Find("score").GetComponent<TextMesh>().text = load_data[j].score.ToString();
				}
				
				show.transform.Find((idx+j+1).ToString()).localPosition = new Vector3(show.transform.Find((idx+j+1).ToString()).localPosition.x, show.transform.Find((idx+j+1).ToString()).localPosition.y, 0);
			}
			
		}else {
			// An empty list falls back to the guest entry, which also sits in slot 3.
			ShowGuest();
		}
	}
}
