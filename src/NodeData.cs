/*
 * Represents one cell of a room grid and the characters on it. NodeID fixes the cell's position on
 * a seven-column grid of 120-unit squares, and CheckIsRangeNode maps a point back to a cell. The
 * checks read CharacterData and each character's Type and components. From these they decide
 * whether something may enter the cell or is still active there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NodeData{

    public int NodeID;
    public NodeType Type;

    public List<CharacterBase> CharacterData = new List<CharacterBase>();

    /// <summary>
    /// Unlike CheckIsCanInsertEnemyNode, a lone mana trap frees the cell whatever its Type, while a
    /// lone needle trap does not.
    /// </summary>
    public bool CheckFreeNode(){
        //キャラクターが何も無い場合とマナのトラップだけがある場合は新しくキャラクターが入ってこられる.
        if(Type == NodeType.EmptyNode && CharacterData.Count == 0){
            return true;
        }
        if(CheckExitManaTrap()){
            return true;
        }
        return false;
    }

	public bool CheckIsCanInsertEnemyNode()
	{
		if (Type == NodeType.EmptyNode)
		{
			//キャラクターがいない、
			if (CharacterData.Count == 0||
			    //又はキャラクターがいても床トゲのトラップの上もしくはマナのトラップの上にしかいないなら入ってこられる
			    CheckExitNeedleTrap() || CheckExitManaTrap()
			   )
			{
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// True only when the cell holds exactly one character and that character is a Mana trap. That
    /// object must carry a TrapBase component.
    /// </summary>
    public bool CheckExitManaTrap(){
        CharacterBase trap = GetCharacterByType(DungeonCharacterType.Trap);
        if(CharacterData.Count == 1 && trap != null &&
           trap.GetComponent<TrapBase>().Data.Type == TrapType.Mana){
            return true;
        }
        return false;
    }

	public bool CheckExitNeedleTrap(){
		CharacterBase trap = GetCharacterByType(DungeonCharacterType.Trap);
		if(CharacterData.Count == 1 && trap != null &&
		   trap.GetComponent<TrapBase>().Data.Type == TrapType.Needle){
			return true;
		}
		return false;
	}

    /// <summary>
    /// Accepts points within 60 units of the cell centre on both axes, edges included. A point on
    /// the border between two neighbouring cells therefore matches both.
    /// </summary>
    public bool CheckIsRangeNode(Vector3 distancePos){
		Vector3 nodePos = GetNodePos();
		if(distancePos.x <= nodePos.x + 60f &&
           distancePos.x >= nodePos.x - 60f && 
           distancePos.y <= nodePos.y + 60f && 
           distancePos.y >= nodePos.y - 60f){
            return true;
        }
        return false;
    }

    public Vector3 GetNodePos(){
        // These group as (NodeID % 7) * 120 and (NodeID / 7) * 120 with integer division. NodeID 9
        // is column 2, row 1, giving (240, -120) from RoomController.StartPos, with rows going
        // downward.
        float posX = NodeID % 7 * 120;
        float posY = NodeID / 7 * 120;
        Vector3 pos = RoomController.StartPos + new Vector3(posX,-posY,0);
        return pos;
    }

    public void ResetNodeData(){
        // After this, every other member dereferences null and throws until CharacterData is
        // assigned again.
        CharacterData = null;
    }

    public void AddCharacterData(CharacterBase chara){
        CharacterData.Add(chara);
    }

    public void RemoveCharacterData(CharacterBase chara){
        CharacterData.Remove(chara);
    }

    public CharacterBase GetCharacterByType(DungeonCharacterType type){
        for(int i = 0; i < CharacterData.Count; i++){
            if(CharacterData[i].Type == type){
                return CharacterData[i];
            }
        }
        return null;
    }

	public bool CheckExitActiveCharacter(){
		for(int i = 0; i < CharacterData.Count; i++){
			CharacterBase chara = CharacterData[i];
            if(chara.Type == DungeonCharacterType.Enemy){
                EnemyObject enemy = chara.GetComponent<EnemyObject>();
                if(enemy.Stage != EnemyStage.None && enemy.Data.EnemyHP > 0){
                    return true;
                }
            }else if(chara.Type == DungeonCharacterType.Player){
                PlayerObject player = chara.GetComponent<PlayerObject>();
                if(player.Stage == PlayerStage.Stop){
                    return true;
                }
            }
		}
		return false;
	}

	public bool CheckExitsTreasureBox(){
		for (int i = 0; i < CharacterData.Count; i++)
		{
			CharacterBase chara = CharacterData[i];
			if (chara.Type == DungeonCharacterType.TreasureBox)
			{
				TreasureBoxObject treasureBox = chara.GetComponent<TreasureBoxObject>();
				if (treasureBox.CheckActivateTreasureBox())
				{
					return true;
				}
			}
		}
		return false;
	}
}
