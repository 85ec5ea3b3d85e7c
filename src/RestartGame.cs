/*
 * Click handler that reloads the MainGame scene, or, when reset is false, copies each m_lock
 * cell's MarkData into the matching mark cell and redraws the marks.
 */
using UnityEngine;

public class RestartGame : MonoBehaviour {
	GameObject[,] m;
	GameObject[,] l;
	public bool reset = true;
	void OnMouseUpAsButton(){
		if(reset){
			Global.getInst.getSceneManager().loadScene("MainGame");
		}else{
			m = Global.getInst.getGameManager().stage.mark;
			l = Global.getInst.getGameManager().stage.m_lock;
			// The grids span (height+2) by (width+2), so the loop also covers the border cells.
			for(int i=0; i<Global.getInst.getGameManager().data.height+2; i++){
				for(int j=0; j<Global.getInst.getGameManager().data.width+2; j++){
					m[i,j].GetComponent<MarkData>().data = l[i,j].GetComponent<MarkData>().data;
				}
			}
			Global.getInst.getGameManager().drawMark();
		}
	}
	
}
