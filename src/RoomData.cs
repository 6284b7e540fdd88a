/*
 * Holds one dungeon room's layout and progress: doors, enemies, traps, treasure boxes and
 * obstacles (the last three with separate node-ID lists), the clear stage and a move counter.
 * Builder methods append to these lists, the tutorial methods replace them with fixed contents,
 * and query methods scan them for clears, bosses, boxes and door positions. CheckClearRoomByEnemy
 * marks a non-boss room clear once ListEnemy is empty, and ClearRoom sets the stage directly.
 * CheckClearRoom reads the stage but reports false throughout the tutorial.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ダンジョフのルームの情報
/// </summary>
[System.Serializable]
public class RoomData
{
	public int RoomID;
	public List<DoorData> DoorList = new List<DoorData>();
	public List<EnemyData> ListEnemy = new List<EnemyData>();
	
	public RoomStage Stage = RoomStage.None;
	public RoomDoorType DoorType = RoomDoorType.None;
	public BossRoomType BossRoom = BossRoomType.None;
	public List<TrapData> ListTrap = new List<TrapData>();
    public List<int> TrapNodeID = new List<int>();
	public List<TreasureData> ListTreasureBox = new List<TreasureData>();
    public List<int> TreasureNodeID = new List<int>();
    public List<ObstacleData> ListObstalce = new List<ObstacleData>();
    public List<int> ObstacleNodeID = new List<int>();
    /// <summary>
    /// Starts at 5; ReduceLineMoveNumber lowers it and stops at 0.
    /// </summary>
    public int LineMoveNumber = 5;
	
	/// <summary>
	/// 初期化
	/// </summary>
	public RoomData ()
	{
		// The field initializers already built the lists; this resets the trap list and the three
		// enum states.
		ListTrap = new List<TrapData>();	
		Stage = RoomStage.None;
		DoorType = RoomDoorType.None;
		BossRoom = BossRoomType.None;
        LineMoveNumber = 5;
	}

	/// <summary>
	/// ルームをチェックすれば終たかどうか
	/// </summary>
	/// <returns><c>true</c>, もし、クリアしたの場合, <c>false</c> の場合.</returns>
	public bool CheckClearRoom ()
	{
		 if(Singleton<DungeonGameManager>.Instance.CheckIsTutorial())
            return false;
        if (Stage == RoomStage.Clear) {
			return true;
		}
		return false;
	}

    public void CheckClearRoomByEnemy()
    {
        // The boss room is excluded, so it clears only through ClearRoom.
        if(ListEnemy.Count ==0 && RoomID != (int)RoomDefine.ROOM_BOSS_ID)
        {
            Stage = RoomStage.Clear;
        }
    }

	public void ClearRoom ()
	{
		Stage = RoomStage.Clear;
	}

	/// <summary>
	/// 現在のルームのタイプのトラブーを取得
	/// </summary>
	/// <returns>罠の数</returns>
	/// <param name="type">Type.</param>
	public int GetNumberTrapByType (TrapType type)
	{
		int number = 0;
		for (int index = 0; index < ListTrap.Count; index++) {
			if (ListTrap [index].Type == type) {
				number++;
			}
		}
		return number;
	}

	/// <summary>
	/// ルームにトラブーを追加する
	/// </summary>
	/// <param name="type">Type.</param>
	public void AddTrap (TrapType type)
	{
		// The new trap's ID is the count before adding, giving 0, 1, 2 and so on. TrapNodeID is
		// not updated here.
		TrapData trap = new TrapData (type, ListTrap.Count);
		ListTrap.Add (trap);
	}
	
	/// <summary>
	/// ルームに敵を追加する
	/// </summary>
	/// <param name="data">Data.</param>
	public void AddEnemy (EnemyData data)
	{
        // EnemyID is overwritten with the current count. AddBoss and the tutorial builders do not
        // set it.
        data.EnemyID = ListEnemy.Count;
		ListEnemy.Add (data);
	}

    public int GetNumberEnemy()
    {
        return ListEnemy.Count;
    }
	
	/// <summary>
	/// ルームに敵が牢屋進化する
	/// </summary>
	public void AddPrisonDoor ()
	{
		DoorType = RoomDoorType.Prison;
	}
	
	/// <summary>
	/// 鍵ドアを追加する
	/// </summary>
	/// <param name="pos">Position.</param>
	public void AddKeyDoor (DoorPos pos)
	{
		DoorData door = new DoorData ();
		// global:: is needed because the field DoorType, a RoomDoorType, hides the enum name
		// inside this class. None of the door methods checks for an existing door at the same
		// position.
		door.Type = global::DoorType.Key;
		door.Pos = pos;
		DoorList.Add (door);
	}

	/// <summary>
	/// エレベーターのドアを追加する
	/// </summary>
	public void AddElevatorDoor ()
	{
		DoorData door = new DoorData ();
		door.Type = global::DoorType.Elevator;
		
		// Elevator doors are placed on the right, and boss doors are placed on top.
		door.Pos = DoorPos.Right;
		DoorList.Add (door);
	}
	
	/// <summary>
	/// ボスドアを追加する
	/// </summary>
	public void AddBossDoor ()
	{
		DoorData door = new DoorData ();
		door.Type = global::DoorType.Boss;
		
		door.Pos = DoorPos.Top;
		DoorList.Add (door);
	}
	
	/// <summary>
	/// 普通ドアを追加する
	/// </summary>
	/// <param name="pos">Position.</param>
	public void AddNormalDoor (DoorPos pos)
	{
		DoorData door = new DoorData ();
		door.Type = global::DoorType.None;
		door.Pos = pos;
		DoorList.Add (door);
	}
	
	/// <summary>
	/// 次のドアを追加する
	/// </summary>
	/// <param name="pos">Position.</param>
	public void AddNextFloorDoor (DoorPos pos)
	{
		DoorData door = new DoorData ();
		door.Type = global::DoorType.NextFloor;
		door.Pos = pos;
		DoorList.Add (door);
	}
	
	/// <summary>
	/// 前のドアを追加する
	/// </summary>
	/// <param name="pos">Position.</param>
	public void AddPreviousFloorDoor (DoorPos pos)
	{
		DoorData door = new DoorData ();
		door.Type = global::DoorType.PreviousFloor;
		door.Pos = pos;
		DoorList.Add (door);
	}
	
	/// <summary>
	/// 宝箱
	/// </summary>
	/// <param name="data">Data.</param>
	public void AddTreasureBox (TreasureData data)
	{
		ListTreasureBox.Add (data);
	}
	
	/// <summary>
	/// ボススドアの追加
	/// </summary>
	public void AddBoss (EnemyType type)
	{
		// The boss is a copy of the template enemy at the type's enum index.
		EnemyData data = new EnemyData (GameDataParamater.ListEnemy [(int)type]);
		ListEnemy.Add (data);
	}
	
	/// <summary>
	/// 異物を追加する
	/// </summary>
	public void AddObstalce (ObstacleData data)
	{
		ListObstalce.Add (data);
	}

    public bool CheckFullObstacleInRoom()
    {
        // The test is strictly greater, so a room holding exactly MAX_OBSTACLE_IN_ROOM obstacles
        // is not full.
        if (ListObstalce.Count > FloorData.MAX_OBSTACLE_IN_ROOM)
            return true;
        return false;
    }
	/// <summary>
	///ボススルームかどうか
	/// </summary>
	/// <returns><c>true</c>, if is boss room was checked, <c>false</c> otherwise.</returns>
	public bool CheckIsBossRoom ()
	{
        // Requires both the boss room ID and a boss among the enemies, living or dead.
        if (RoomID == (int)RoomDefine.ROOM_BOSS_ID && CheckExitBoss())
            return true;
        return false;
	}

    public bool CheckExitBoss()
    {
        for (int index = 0; index < ListEnemy.Count; index ++)
        {
            if(ListEnemy[index].CheckIsBoss())
                return true;
        }
        return false;
    }

	/// <summary>
	/// 生きのボスが存在するかどうか
	/// </summary>
	public bool CheckExitAliveBoss ()
	{
		for (int index = 0; index < ListEnemy.Count; index ++) {
			//fond boss
			if (ListEnemy [index].CheckIsBoss () && ListEnemy [index].EnemyHP > 0) {
                return true;
			}
		}
		return false;
	}

    public EnemyData GetBoss()
    {
        for (int index = 0; index < ListEnemy.Count; index++)
        {
            //fond boss
            if (ListEnemy[index].CheckIsBoss())
            {
                // Returns the first boss found, even at 0 HP, and null when the room has none.
                return ListEnemy[index];
            }
        }
        return null;
    }

	/// <summary>
	/// 宝箱ますが存在するかどうか
	/// </summary>
	public bool CheckExitTreasureBox ()
	{
		for (int index = 0; index < ListTreasureBox.Count; index ++) {
            TreasureData data = ListTreasureBox[index];
            // Opened boxes and Ads boxes are ignored.
            if (!data.IsOpen && data.BoxType != TreasureBoxType.Ads)
            {
                return true;
			}
		}
		return false;
	}
	
	/// <summary>
	///宝箱の鍵を持つ
	/// </summary>
	public bool CheckExitTreasureKey ()
	{
		for (int index = 0; index < ListTreasureBox.Count; index ++) {
			// Matches Key boxes whether they are opened or not.
			if (ListTreasureBox [index].BoxType == TreasureBoxType.Key) {
				return true;
			}
		}
		return false;
	}

    public void ReduceLineMoveNumber(int addReduce = 1)
    {
        // A negative argument raises the counter. The header redraws the remaining moves on each
        // call.
        LineMoveNumber -= addReduce;
        if (LineMoveNumber < 0)
            LineMoveNumber = 0;
        Singleton<HeaderController>.Instance.ViewRemainLineMoveNumber();
    }

	/// <summary>
	/// ドアが存在するかどうか
	/// </summary>
	/// <returns><c>true</c>, if door was checked, <c>false</c> otherwise.</returns>
	/// <param name="type">Type.</param>
	public bool CheckExitDoor (DoorPos type)
	{
		for (int index = 0; index < DoorList.Count; index++) {
			// Matches on position only, whatever the door type.
			if (DoorList [index].Pos == type) {
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// add trap va obstacle theo phong boss
    /// </summary>
    /// <param name="bossRoom"></param>
    public void AddTrapAndObstacleForBossRoom(BossRoomDefine bossRoom)
    {
        // New lists are built, so later edits to this room leave the BossRoomDefine lists as they
        // were. Enemies and treasure boxes are kept.
        ListTrap = new List<TrapData>(bossRoom.ListTrap);
        TrapNodeID = new List<int>(bossRoom.TrapNodeID);
        ListObstalce = new List<ObstacleData>(bossRoom.ListObstalce);
        ObstacleNodeID = new List<int>(bossRoom.ObstacleNodeID);
    }

    /// <summary>
    /// Change treasure box node
    /// </summary>
    /// <param name="lastNode"></param>
    /// <param name="newNode"></param>
    public void ChangeTreasureBoxNode(int lastNode, int newNode)
    {
        for (var i = 0; i < TreasureNodeID.Count; i++)
        {
            var node = TreasureNodeID[i];
            // Only the first entry equal to lastNode changes; with no match the list is unchanged.
            if(node == lastNode)
            {
                TreasureNodeID[i] = newNode;
                break;
            }
        }
    }

    public void InitTutorialRoom()
    {
        // Tutorial room 0 rebuilds doors, traps and enemies, empties obstacles and boxes, and
        // resets the stage, so it can run on a used RoomData.
        RoomID = 0;
        CreateDoorForTutorial();
        CreateTrapForTutorial();
        CreateEnemyForTutorial();
        ListObstalce = new List<ObstacleData>();
        ListTreasureBox = new List<TreasureData>();
        Stage = RoomStage.None;
        DoorType = RoomDoorType.None;
    }

    public void CreateDoorForTutorial()
    {
        //coc cua
        //truoc
        var leftDoor = new DoorData(DoorPos.Left);
        var topDoor = new DoorData(DoorPos.Top);
        // The list is replaced, then a previous-floor door is appended at the bottom, giving three
        // doors.
        DoorList = new List<DoorData>() { leftDoor , topDoor };
        AddPreviousFloorDoor(DoorPos.Bottom);
    }

    public void CreateTrapForTutorial()
    {
        //bay
        var fireTrap = new TrapData(TrapType.Fire, 0);
        var manaTrap = new TrapData(TrapType.Mana, 1);
        // Trap IDs 0 and 1 are set by hand, matching what AddTrap would assign.
        ListTrap = new List<TrapData>(){fireTrap, manaTrap };
    }
    public void CreateEnemyForTutorial()
    {
        ListEnemy = new List<EnemyData>();
        for (int i = 0; i < 2; i++)
        {
            var enemy = new EnemyData(GameDataParamater.ListEnemy[0]);
            ListEnemy.Add(enemy);
        }
    }

    public void InitMonsterHouseRoomForTutorial()
    {
        // Tutorial room 4 replaces doors, traps, enemies and boxes and empties the obstacles.
        RoomID = 4;
        Stage = RoomStage.None;
        DoorType = RoomDoorType.None;
        CreateDoorForTutorialOfMonsterHouseRoom();
        CreateTrapForTutorialOfMonsterHouse();
        CreateEnemyForTutorialOfMonsterHouse();
        CreateTreasureBoxForTutorialOfMonsterHouse();

        ListObstalce = new List<ObstacleData>();
    }
    /// <summary>
    /// Create door in monster house room for tutorial.
    /// </summary>
    public void CreateDoorForTutorialOfMonsterHouseRoom()
    {
        var left = new DoorData(DoorPos.Left);
        var top = new DoorData(DoorPos.Top);
        var bottom = new DoorData(DoorPos.Bottom);
        DoorList = new List<DoorData>() {left, top , bottom };
    }

    public void CreateTrapForTutorialOfMonsterHouse()
    {
        var trap1= new TrapData(TrapType.Needle, 0);
        var trap2 = new TrapData(TrapType.Needle, 1);
        var trap3 = new TrapData(TrapType.Needle, 2);
        ListTrap = new List<TrapData>(){trap1, trap2, trap3 };
    }
    public void CreateEnemyForTutorialOfMonsterHouse()
    {
        ListEnemy = new List<EnemyData>();
        // Builds fifteen enemies in order: three of template 0, five of template 1, three of
        // template 0, then four of template 12.
        for (int i = 0; i < 3; i++)
        {
            var enemy = new EnemyData(GameDataParamater.ListEnemy[0]);
            ListEnemy.Add(enemy);
        }

        for (int i = 0; i < 5; i++)
        {
            var enemy = new EnemyData(GameDataParamater.ListEnemy[1]);
                ListEnemy.Add(enemy);
        }
        
        for (int i = 0; i < 3; i++)
        {
            var enemy = new EnemyData(GameDataParamater.ListEnemy[0]);
                ListEnemy.Add(enemy);
        }

        for (int i = 0; i < 4; i++)
        {
            var enemy = new EnemyData(GameDataParamater.ListEnemy[12]);
            ListEnemy.Add(enemy);
        }
    }
    /// <summary>
    /// Creates the treasure box for tutorial of monster house.
    /// </summary>
    public void CreateTreasureBoxForTutorialOfMonsterHouse()
    {
        ListTreasureBox = new List<TreasureData>();
        var data = new TreasureData(GameDataParamater.TreasureBoxData[0]);
        // The box copies template 0, and its ruby count is set to 3.
        data.NumberRuby = 3;
        ListTreasureBox.Add(data);
    }
}
