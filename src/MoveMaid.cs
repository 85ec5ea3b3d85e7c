/*
 * Plays the clear sound, then slides this object right at 8 units per second in its own space;
 * once its local x passes 4.7, it deactivates itself and calls ShowAdsBeforeEnd on a named
 * object's ShowFullAds component.
 */
using UnityEngine;

public class MoveMaid : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Global.getInst.getSoundManager().playAudioClip(SoundManager.SoundType.CLEAR, Camera.main.transform.position, Global.getInst.getSoundManager().sound_vol);
    }
	
	// Update is called once per frame
	void Update () {
        transform.Translate(new Vector3(Time.deltaTime*8, 0, 0));
        if(transform.localPosition.x > 4.7f)
        {
            gameObject.SetActive(false);
            GameObject.Find("PRITAZA_ADS").transform.GetComponent<ShowFullAds>().ShowAdsBeforeEnd();
        }
    }
}
