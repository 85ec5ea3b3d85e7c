using UnityEngine;

public class NextGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnMouseUpAsButton()
    {
        GoToNextGame();
    }

    /// <summary>
    /// House and room numbers are 1-based, so house_data is read at cur_house - 1.
    /// </summary>
    public static void GoToNextGame()
    {
        int cur_house = Global.getInst.getGameManager().getHouse();
        int cur_room = Global.getInst.getGameManager().getRoom();

        if(cur_room + 1 <= Global.getInst.getGameManager().house_data[cur_house - 1].getRoomCount())
        {
            // The state is kept in the house's HouseSave, slot cur_room. Value 1 is raised to 2 on
            // entering the room; other values stay as they are.
            if (Global.getInst.getGameManager().getHouseSave(cur_house).getRoomSave(cur_room) == 1)
            {
                Global.getInst.getGameManager().getHouseSave(cur_house).setRoomSave(cur_room, 2);
            }
            Global.getInst.getGameManager().setRoom(cur_room + 1);
            Global.getInst.getSceneManager().loadScene("MainGame");
        }
        else
        {
            // After the last room of the house, return to house selection.
            Global.getInst.getSceneManager().loadScene("HouseSelectMenu");
        }
    }
}
