/*
 * Draws two on-screen debug buttons, and each one asks the popup controller's floor-change popup
 * to move from the current floor number to the next.
 */
using UnityEngine;

public class TestGame : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 50), "Change Floor"))
        {
            PopupController.Instance.ChangeFloor.InitChangeFloor(DungeonGameManager.FloorNumber, DungeonGameManager.FloorNumber + 1);
        }
        if (GUI.Button(new Rect(0, 100, 100, 50), "GO TO ENEMY POS"))
        {
            PopupController.Instance.ChangeFloor.InitChangeFloor(DungeonGameManager.FloorNumber, DungeonGameManager.FloorNumber + 1);
        }
    }
}
