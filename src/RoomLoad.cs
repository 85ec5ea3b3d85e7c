/*
 * Builds the room-select map for the current house on start. It loads the house's theme prefab and
 * copies its sprites into public lists, which each RoomSelect reads through Camera.main. It then
 * places the ground, one wall per row of three rooms, a cloud every thirty rooms, one room per
 * index and a roof above the top row. Each room is named with its 1-based number before init runs,
 * because RoomSelect parses that name.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomLoad : MonoBehaviour {
	GameObject theme;
	HouseTheme ht;
	Sprite wall;
	Sprite roof;
	Sprite ground;
	Sprite cloud;
	public List<Sprite> door;
	public List<Sprite> room_number;
	public List<Sprite> star;
	public List<Sprite> star_pass;
	void Start () {
		// getHouse is 1-based, hence the -1 into house_data; the theme name picks a prefab under
		// _theme/_house.
		theme = Resources.Load("_theme/_house/"+Global.getInst.getGameManager().house_data[(Global.getInst.getGameManager().getHouse()-1)].getTheme()) as GameObject;
		ht = theme.GetComponent<HouseTheme>();

		wall = ht.wall;
		roof = ht.roof;
		ground = ht.ground;
		cloud = ht.cloud;

		// These lists are public because RoomSelect reads them: door is indexed by room save
		// state, star and star_pass by star rating minus one.
		door = new List<Sprite>();
		for(int i=0; i<ht.door.Length; i++){
			door.Add(ht.door[i]);
		}

		room_number = new List<Sprite>();
		for(int i=0; i<ht.room_number.Length; i++){
			room_number.Add(ht.room_number[i]);
		}

		star = new List<Sprite>();
		for(int i=0; i<ht.star.Length; i++){
			star.Add(ht.star[i]);
		}
		star_pass = new List<Sprite>();
		for(int i=0; i<ht.star_pass.Length; i++){
			star_pass.Add(ht.star_pass[i]);
		}
		
		HouseInterface current_house = Global.getInst.getGameManager().house_data[(Global.getInst.getGameManager().getHouse()-1)];

		GameObject map = GameObject.Find("map");
		GameObject shadow = GameObject.Find("TopRight");
		GameObject sky = GameObject.Find("sky");

		float shadow_h =0;
		// Houses with fewer than nine rooms leave the shadow at height 0.
		if(current_house.getRoomCount()>=9){
			// Example: 12 rooms gives ceil(3/3)+1 = 2, so the height is 2.31*2+1.4 = 6.02.
			shadow_h = 2.31f*(Mathf.Ceil(((float)current_house.getRoomCount()-9)/3)+1)+1.4f;
		}
		
		GameObject ground_model = Instantiate(Resources.Load("_model/ground")) as GameObject;
		ground_model.name = "ground";
		ground_model.GetComponent<SpriteRenderer>().sprite = ground;
		ground_model.transform.position = new Vector3(0, -0.4f,0.1f);
		ground_model.transform.parent = map.transform;
		shadow.transform.position = new Vector3(shadow.transform.position.x, shadow_h, shadow.transform.position.z);
		
		for(int i=0; i<current_house.getRoomCount(); i++){
			// Rooms go three per row; a wall starts each row, and each row sits 2.3 units above
			// the last.
			if(i%3==0){
				GameObject wall_model = Instantiate(Resources.Load("_model/wall")) as GameObject;
				wall_model.name = "floor "+((i/3)+1);
				wall_model.GetComponent<SpriteRenderer>().sprite = wall;
				wall_model.transform.position = new Vector3(0,-2.35f+((float)i/3)*2.3f,0);
				wall_model.transform.parent = map.transform;
			}
			
			if(i%30==0){
				GameObject cloud_model = Instantiate(Resources.Load("_model/cloud")) as GameObject;
				// Cloud layers stack 5 units apart; even layers (0, 2, ...) play their animation
				// at 0.8 speed.
				if((i/30)%2==0){
					cloud_model.animation["cloud"].speed = 0.8f;
				}
				cloud_model.name = "cloud "+((i/30)+1);
				cloud_model.transform.Find("cloud").GetComponent<SpriteRenderer>().sprite = cloud;
				cloud_model.transform.position = new Vector3(0,(i/30)*5,0.5f);
				cloud_model.transform.parent = sky.transform;
			}
				
			GameObject room = Instantiate(Resources.Load("_model/room")) as GameObject;
			room.name = (i+1).ToString();
			// Example: i=4 is column 1, row 1, so x = -1.6+1.2 = -0.4 and y = -2.65+2.3 = -0.35.
			room.transform.position = new Vector3(-1.6f+(i%3)*1.2f,-2.65f+((i/3)*2.3f),-0.5f);
			room.transform.parent = map.transform;
			
			room.transform.Find("number").GetComponent<SpriteNumber>().sp = room_number;
			
			// Called here so sprites are set as soon as the name exists; RoomSelect.Start calls
			// init again later.
			room.GetComponent<RoomSelect>().init();
		}
		GameObject roof_model = Instantiate(Resources.Load("_model/roof")) as GameObject;
		roof_model.name = "roof";
		roof_model.GetComponent<SpriteRenderer>().sprite = roof;
		// Example: 7 rooms gives ceil(7/3f) = 3 rows, so the roof sits at -2.2+3*2.3 = 4.7.
		roof_model.transform.position = new Vector3(0,-2.2f+(Mathf.CeilToInt(current_house.getRoomCount()/3f))*2.3f,-0.1f);
		roof_model.transform.parent = map.transform;
	}
}
