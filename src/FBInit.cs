/*
 * Starts the Facebook SDK once per run on a persistent object, then broadcasts OnFBInitCompleted
 * to this object and its children.
 */
using UnityEngine;

public class FBInit : MonoBehaviour {
    public static bool fb_awake;

	public static bool fb_init = false;

	private void Awake() {
        // The static flag destroys duplicates created by later scene loads.
        if (fb_awake) {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(transform);

		FB.Init(OnInitComplete, OnHideUnity, null);
        fb_awake = true;
	}

	private void OnInitComplete() {
		FB.ActivateApp();
		fb_init = true;

        BroadcastMessage("OnFBInitCompleted");
	}

	private void OnHideUnity(bool isGameShown) {

	}
}
