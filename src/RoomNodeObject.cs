/*
 * Drives one cell of the room grid on screen. InitNodeObject stores the cell's NodeData and resets
 * its light and four line images. SelectNode turns a tap into a character move through
 * DungeonGameManager. The other methods switch highlight, line and jump effects, or remove an
 * enemy from the cell. What stands on the cell lives in RoomNodeData, which these methods read and
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomNodeObject : MonoBehaviour
{
    //light
    public Image LightImg;
    public Image Line1;
    public Image Line2;
    public Image Line3;
    public Image Line4;
    //data
    //current of room
    public NodeData RoomNodeData;

    public void InitNodeObject(NodeData data)
    {
        RoomNodeData = data;
        InitView();
    }

    #region Init View
    public void InitView()
    {
        // The light sprite is chosen before ResetAllNode hides the light, so a later
        // EnableLightEffect shows the current floor's sprite.
        SetViewByFloor();
        ResetAllNode();
    }
    #endregion

    #region SelectNode
    /// <summary>
    /// While any tutorial step is active, taps on cells are ignored here.
    /// </summary>
    public void SelectNode()
    {
        //tutorial
        if (Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.None)
        {
            return;
        }

        // Tapping a cell that holds a needle trap, or a border cell (NodeType.None), only plays the
        // fail sound and never moves the character.
        if (RoomNodeData.CheckExitNeedleTrap() || RoomNodeData.Type == NodeType.None)
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);
        }
        else
        {
            Singleton<DungeonGameManager>.Instance.MoveCharacter(this);
        }
    }
    #endregion

    #region Line
    public void FinishDragLine()
    {

    }
    #endregion

    public void EnableDragEffect()
    {
        EnableLightEffect();
    }

    #region EnableJumpOfEnemyAndTreasureBox
    public void EnableJumpEffectWhenExitEnemyAndTreasureBox()
    {
        //light enemy
        CharacterBase monsterObj = RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
        // Enemy and treasure box are checked separately, so a cell holding both plays the LINE
        // sound twice.
        if (monsterObj != null)
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.LINE);
            monsterObj.GetComponent<EnemyObject>().EnemyAnimation.RunJumpEnemy();
        }
        //light TreasureBoxObject
        CharacterBase treasureObj = RoomNodeData.GetCharacterByType(DungeonCharacterType.TreasureBox);
        if (treasureObj != null)
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.LINE);
            treasureObj.GetComponent<TreasureBoxObject>().TreasureJump();
        }
    }
    #endregion
    #region LightEffect

    public void EnableLightEffect()
    {
        LightImg.gameObject.SetActive(true);
    }

    public void DisableLightEffect()
    {
        LightImg.gameObject.SetActive(false);
    }
    #endregion

    #region LineEffect
    public void ResetLineNode()
    {
        DisableLine();
    }

    public void DisableLine()
    {
        Line1.gameObject.SetActive(false);
        Line2.gameObject.SetActive(false);
        Line3.gameObject.SetActive(false);
        Line4.gameObject.SetActive(false);
    }

    public void ResetAllNode()
    {
        LightImg.gameObject.SetActive(false);
        ResetLineNode();
    }

    /// <summary>
    /// Shows one of four line images, chosen by this node's id minus the neighbour's id. A gap of 1
    /// gives Line4, -1 gives Line3, above 1 gives Line2, and anything else (0 included) gives
    /// Line1. For example, node 24 linked to 23 shows Line4, linked to 17 (gap 7) shows Line2, and
    /// linked to 31 (gap -7) shows Line1.
    /// </summary>
    public void EnableLineEffect(int nodeID)
    {
        int difference = RoomNodeData.NodeID - nodeID;
        if (difference == 1)
        {
            Line4.gameObject.SetActive(true);
        }
        else if (difference == -1)
        {
            Line3.gameObject.SetActive(true);
        }
        else if (difference > 1)
        {
            Line2.gameObject.SetActive(true);
        }
        else
        {
            Line1.gameObject.SetActive(true);
        }
    }
    #endregion

    public bool CheckIsCanDrag()
    {
        // Only an EmptyNode cell can be dragged; every other type returns false.
        if (RoomNodeData.Type == NodeType.EmptyNode)
        {
            return true;
        }
        return false;
    }

    #region Attack enemy effect
    /// <summary>
    /// Uses the same LightImg as the light effect, so FinishAttackEnemy also hides a drag light.
    /// </summary>
    public void EnableAttackEnemy()
    {
        LightImg.gameObject.SetActive(true);
    }

    public void FinishAttackEnemy()
    {
        LightImg.gameObject.SetActive(false);
    }
    #endregion

    public void GetPlayerOfNeighborEnemy(int playerNode)
    {

    }

    #region Remove Enemy in Node
    public void RemoveEnemyInNode()
    {
        // Only the one enemy that GetCharacterByType returns is destroyed and taken out of the
        // cell's data.
        CharacterBase enemy = RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
        if (enemy != null)
        {
            enemy.gameObject.GetComponent<EnemyObject>().DestroyEnemyByMove();
            RoomNodeData.RemoveCharacterData(enemy);
        }
    }
    #endregion

    public bool CheckIsExitActiveCharacterInNode()
    {
        return RoomNodeData.CheckExitActiveCharacter();
    }
    public void SetViewByFloor()
    {
        // Floors are grouped in blocks of nine: floors 1-9 use sprite 0, floors 10-18 use sprite
        // 1, and so on.
        int indexFloor = (DungeonGameManager.FloorNumber - 1) / 9;
        LightImg.sprite = Singleton<DungeonGameManager>.Instance.RoomNodeLightSprite[indexFloor];
    }
}
