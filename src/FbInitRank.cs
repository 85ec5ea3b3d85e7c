/*
 * After SDK init, requests scores when logged in, then refreshes a ShowScore under the main camera
 * if one exists.
 */
using UnityEngine;

public class FbInitRank : MonoBehaviour {
    void OnFBInitCompleted() {
        if(FB.IsLoggedIn == true) {
            Global.getInst.getScoreData().CallScore();
        }

        if(Camera.main.transform.Find("score") != null && Camera.main.transform.Find("score").GetComponent<ShowScore>() != null)
            Camera.main.transform.Find("score").GetComponent<ShowScore>().UpdateShowScore();
    }
}
