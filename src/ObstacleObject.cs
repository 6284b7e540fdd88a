/*
 * An obstacle standing on one room node. InitObstacle stores its data and node and adds the
 * obstacle to that node's character data, which blocks the node from later placement. Any collider
 * tagged Arrow is destroyed on contact.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ObstacleObject : CharacterBase
{
    public RoomNodeObject CurrentNode;
    //Component
    public Image BG;
    //Data
    public ObstacleData Data;

    #region Init
    public void InitObstacle(ObstacleData data, RoomNodeObject node)
    {
        Type = DungeonCharacterType.Obstacle;
        Data = data;
        CurrentNode = node;
        CurrentNode.RoomNodeData.AddCharacterData(this);
        SetObstacleSprite();
    }
    public void SetObstacleSprite()
    {

        // Every nine floors share one sprite: floors 1–9 use index 0 and 10–18 use index 1, and
        // floor 19 gives (19 - 1) / 9 = 2.
        int indexFloor = (DungeonGameManager.FloorNumber - 1) / 9;
        BG.sprite = Singleton<DungeonGameManager>.Instance.ObstalceSprite[indexFloor];
    }
    #endregion

    //Event Trigger
    #region Event
    public void OnTriggerEnter2D(Collider2D collider)
    {
        switch (collider.tag)
        {
            case "Arrow":
                collider.gameObject.GetComponent<ArrowObject>().DestroyObject();
                break;
            default:
                break;
        }
    }
    #endregion


    public void TapToObstacle()
    {
    }

}
