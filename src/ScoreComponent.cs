/*
 * In Awake, creates an empty head object beside this one with a FixPosition anchored bottom-middle
 * for DOWN or right-middle for RIGHT, and adds five empty children named 1 to 5, in a row for DOWN
 * or a column for RIGHT. MAX gets only the head.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreComponent : MonoBehaviour {
	public enum ScorePosition{
		DOWN,
		RIGHT,
		MAX,
	}
	public ScorePosition pos;
	
	void Awake(){
		GameObject head = (GameObject)Instantiate(new GameObject());
		head.AddComponent("FixPosition");
		head.name = "head";
		head.transform.parent = transform.parent;
		
		if(pos==ScorePosition.DOWN){
			head.GetComponent<FixPosition>().touch=true;
			head.GetComponent<FixPosition>().w = FixPosition.fix_w.MID;
			head.GetComponent<FixPosition>().h = FixPosition.fix_h.BOTTOM;
			
			List<GameObject> res_img = new List<GameObject>();
			for(int i=0; i<5;i++){
				res_img.Add((GameObject)Instantiate(new GameObject()));
				// Positions are set before parenting, so they are world coordinates: x runs -1.6,
				// -0.8, 0, 0.8, 1.6 at y 0.5.
				res_img[i].transform.position = new Vector3(-1.6f+(0.8f*i),0.5f,0);
				res_img[i].name = ((i+1).ToString());
				res_img[i].transform.parent = head.transform;
			}
		}else if(pos==ScorePosition.RIGHT){
			head.GetComponent<FixPosition>().touch=true;
			head.GetComponent<FixPosition>().w = FixPosition.fix_w.RIGHT;
			head.GetComponent<FixPosition>().h = FixPosition.fix_h.MID;
			
			List<GameObject> res_img = new List<GameObject>();
			for(int i=0; i<5;i++){
				res_img.Add((GameObject)Instantiate(new GameObject()));
				// Slots run from y=2 down to y=-2, one unit apart, at x -0.4.
				res_img[i].transform.position = new Vector3((float)-0.4,(2-(i*1)),0);
				res_img[i].name = ((i+1).ToString());
				res_img[i].transform.parent = head.transform;
			}
		}
	}
	void Start(){
	}

	public void UpdateScore(){
	}
}
