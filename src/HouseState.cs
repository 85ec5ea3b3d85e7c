/*
 * Turns key presses into animation states. Pressing Q, W, E, R or T sets the Animator integer
 * "state" to 0 through 4, and if several go down in one frame, the earliest in that order wins.
 */
using UnityEngine;

public class HouseState : MonoBehaviour {

	private Animator anim;
	
	
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Q)){
			anim.SetInteger("state",0);
		}
		else if(Input.GetKeyDown(KeyCode.W)){
			anim.SetInteger("state",1);
		}
		else if(Input.GetKeyDown(KeyCode.E)){
			anim.SetInteger("state",2);
		}
		else if(Input.GetKeyDown(KeyCode.R)){
			anim.SetInteger("state",3);
		}
		else if(Input.GetKeyDown(KeyCode.T)){
			anim.SetInteger("state",4);
		}
	}
	
	private void stateChange(int tmp){
		anim.SetInteger("state",tmp);
	}

}
