/*
 * Toggle button for background music or for sound effects, chosen by type. A click flips the
 * matching PlayerPrefs flag, asks the sound manager to apply it, and then shows the parent's on or
 * off child to match. Start sets that picture from the stored flag.
 */
using UnityEngine;

public class MusicSetting : MonoBehaviour {
    public enum MusicType{ BGM = 0, SOUND = 1 };
    public MusicType type;
	// Use this for initialization
	void Start () {
        changePic();
    }

    public void OnMouseUpAsButton()
    {
        transform.GetComponent<ButtonOP>().press = false;
        // Both keys default to 1, so music and sound count as on until first toggled; UpdateMusic
        // gets 1 for music and 2 for sound.
        if ((int)type == (int)MusicType.BGM)
        {
            if (PlayerPrefs.GetInt("enable_bgm", 1) == 1)
                PlayerPrefs.SetInt("enable_bgm", 0);
            else
                PlayerPrefs.SetInt("enable_bgm", 1);
            Global.getInst.getSoundManager().UpdateMusic(1);
        }
        else
        {
            if (PlayerPrefs.GetInt("enable_sound", 1) == 1)
                PlayerPrefs.SetInt("enable_sound", 0);
            else
                PlayerPrefs.SetInt("enable_sound", 1);
            Global.getInst.getSoundManager().UpdateMusic(2);
        }
        changePic();
    }

    void changePic()
    {
        // Only the flag for this button's type is read, and the on and off children must exist
        // under the parent.
        if ((int)type == (int)MusicType.BGM)
        {
            if (PlayerPrefs.GetInt("enable_bgm", 1) == 1)
            {
                transform.parent.Find("on").gameObject.SetActive(true);
                transform.parent.Find("off").gameObject.SetActive(false);
            }
            else
            {
                transform.parent.Find("on").gameObject.SetActive(false);
                transform.parent.Find("off").gameObject.SetActive(true);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("enable_sound", 1) == 1)
            {
                transform.parent.Find("on").gameObject.SetActive(true);
                transform.parent.Find("off").gameObject.SetActive(false);
            }
            else
            {
                transform.parent.Find("on").gameObject.SetActive(false);
                transform.parent.Find("off").gameObject.SetActive(true);
            }
        }
    }
}
