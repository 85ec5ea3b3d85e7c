/*
 * Marks one of three level entries in the main menu according to the saved curHouse. A click hides
 * the main menu and shows the camera child that has the same name as this object.
 */
using UnityEngine;

public class RankSelect : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // curHouse defaults to 1; values up to 3 show novice's play marker, 4 and 5 show
        // beginner's (found under right, while the other two are under left), and anything higher
        // shows intermediate's.
        int cur = PlayerPrefs.GetInt("curHouse", 1);
        if (cur <= 3)
        {
            Camera.main.transform.Find("main_menu").Find("left").Find("novice").Find("play").gameObject.SetActive(true);
            Camera.main.transform.Find("main_menu").Find("right").Find("beginner").Find("play").gameObject.SetActive(false);
            Camera.main.transform.Find("main_menu").Find("left").Find("intermediate").Find("play").gameObject.SetActive(false);
        }
        else if (cur <= 5)
        {
            Camera.main.transform.Find("main_menu").Find("left").Find("novice").Find("play").gameObject.SetActive(false);
            Camera.main.transform.Find("main_menu").Find("right").Find("beginner").Find("play").gameObject.SetActive(true);
            Camera.main.transform.Find("main_menu").Find("left").Find("intermediate").Find("play").gameObject.SetActive(false);
        }
        else
        {
            Camera.main.transform.Find("main_menu").Find("left").Find("novice").Find("play").gameObject.SetActive(false);
            Camera.main.transform.Find("main_menu").Find("right").Find("beginner").Find("play").gameObject.SetActive(false);
            Camera.main.transform.Find("main_menu").Find("left").Find("intermediate").Find("play").gameObject.SetActive(true);
        }
    }

    void OnMouseUpAsButton()
    {
        transform.GetComponent<ButtonOP>().press = false;
        transform.GetComponent<ButtonOP>().ClearStage();
        Camera.main.transform.Find("main_menu").gameObject.SetActive(false);
        // A camera child with exactly this object's name must exist, or Find returns null and this
        // line throws.
        Camera.main.transform.Find(transform.name).gameObject.SetActive(true);
    }
}
