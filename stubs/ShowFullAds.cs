// A stand-in for the full-screen ad component; not the real thing. No ad is shown.
using UnityEngine;

public class ShowFullAds : MonoBehaviour {
	public void ShowAdsBeforeEnd() {
		// Goes straight on to the result screen that follows the ad.
		Global.getInst.getGameManager().EndGame();
	}
}
