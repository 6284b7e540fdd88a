/*
 * Builds one dungeon floor of 16 rooms laid out on a 4x4 grid, where a room's id is row * 4 +
 * column. CreateFloorData is the entry point. It rolls doors room by room and retries until the
 * path check accepts the layout. It then loads the settings row for the floor's group of three,
 * fills the rooms and finishes the boss room. Placement helpers pick rooms 0..14 and reroll away
 * from the monster house and, during the tutorial, rooms 0 and 4. Remaining enemy and chest counts
 * are kept in UserData, where 0 means no saved state and -1 means none left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FloorData
{
    /// <summary>
    /// On the 4x4 grid room 15 is the far corner, and rooms 11 and 14 are its only neighbours.
    /// </summary>
    public const int ROOM_NUMBER = 16;
    public const int MAX_OBSTACLE_IN_ROOM = 5;
    public const int MAX_FIRE_TRAP_IN_ROOM = 3;
    public const int MAX_ARROW_TRAP_IN_ROOM = 2;
    public const int MAX_NEEDLE_TRAP_IN_ROOM = 4;
    public int FloorID;
    public List<RoomData> Rooms = new List<RoomData>();
    public int ObstacleNumber;

    public int FireTrapNumber;

    public int ArrowTrapNumber;

    public int NeedleTrapNumber;

    public int DoorNumber;
    public int TreasureRubyMin;
    public int TreasureRubyMax;
    public int EnemyNumber;
    public float[] EnemyRatio = new float[10];
    /// <summary>
    /// -1 means no monster house; CheckAvaiableInsertObjectToRoom rejects only this index.
    /// </summary>
    public int MonsterHouseRoomIndex = -1;
    public BossFoodType BossFood;

    public int Boss;
    /// <summary>
    /// Wandering enemies built by GetListEnemyInFloor and spread over rooms by RandomEnemy; monster
    /// house and boss room enemies are added to rooms directly and are not kept here.
    /// </summary>
    public List<EnemyData> ListEnemy;
    public FloorData()
    {
    }
    /// <summary>
    /// Rooms must already exist. The monster house index is set first because every later placement
    /// reroll checks it.
    /// </summary>
    public void InitFloorData(FloorDataFile data)
    {
        if (UnityEngine.Random.Range(0, 100) < 100)
        {
            MonsterHouseRoomIndex = RandomMonsterHouseRoom();
        }
        else
        {
            MonsterHouseRoomIndex = -1;
        }
        ObstacleNumber = data.ObstacleNumber;
        FireTrapNumber = data.FireTrapNumber;
        ArrowTrapNumber = data.ArrowTrapNumber;
        NeedleTrapNumber = data.NeedleTrapNumber;
        DoorNumber = data.DoorNumber;
        TreasureRubyMin = data.TreasureRubyMin;
        TreasureRubyMax = data.TreasureRubyMax;
        EnemyNumber = data.EnemyNumber;
        // Runs before ListEnemy is built so that a saved remaining count replaces the table's
        // EnemyNumber.
        SetRemainEnemy();
        // Arrays are reference types, so this shares the FloorDataFile's own array rather than
        // copying it.
        EnemyRatio = data.EnemyRatio;
        Boss = data.Boss;
        BossFood = data.BossFood;
        ListEnemy = GetListEnemyInFloor();
        // These draw enemy types from EnemyRatio, so they must run after it is assigned.
        CreateMonsterHouse();
        CreateEnemyForBossRoom();
        AddElevatorAndPreviousDoor();
        RandomObstalce();
        CreateAdsItem();
        CreateTwitterAndReviewItem();
        RandomEnemy();
        RandomFireTrap();
        RandomArrowTrap();
        RandomManaTrap();
        RandomNeedleTrap();
        RandomTreasureBox();
        // Runs after every enemy is placed so each room's clear state reflects its final enemies.
        CheckClearRoom();
        // Prison doors depend on final enemy counts; rooms with at least three enemies are tried
        // first.
        AddPrisonDoor(DoorNumber, 3);
    }

    /// <summary>
    /// Turns percentage weights into counts: index i of EnemyRatio is an EnemyType and gets
    /// floor(ratio * EnemyNumber / 100) enemies. With EnemyNumber 12, a ratio of 25 gives 3 and a
    /// ratio of 10 gives floor(1.2) = 1, so the total can fall below EnemyNumber.
    /// </summary>
    public List<EnemyData> GetListEnemyInFloor()
    {
        List<EnemyData> list = new List<EnemyData>();
        for (var i = 0; i < EnemyRatio.Length; i++)
        {
            var number = Mathf.FloorToInt(EnemyRatio[i] * EnemyNumber / 100f);
            for (var j = 0; j < number; j++)
            {
                EnemyData data = CreateEnemyWithType((EnemyType)i);
                data.SetEnemyDataByFloor(DungeonGameManager.FloorNumber);
                list.Add(data);
            }
        }
        AddHiepentoEnemy(ref list);
        return list;
    }

    /// <summary>
    /// Lists each EnemyType with a positive ratio, in index order; callers then pick from it
    /// uniformly, ignoring the weights.
    /// </summary>
    public List<EnemyType> GetListTypeEnemyInFloor()
    {
        List<EnemyType> list = new List<EnemyType>();
        for (var i = 0; i < EnemyRatio.Length; i++)
        {
            if (EnemyRatio[i] > 0)
            {
                list.Add((EnemyType)i);
            }
        }
        return list;

    }

    /// <summary>
    /// Adds 0 to 4 extra enemies from one roll in 0..99: below 1 gives 4, 1-5 gives 3, 6-15 gives
    /// 2, 16-35 gives 1 and 36-99 gives none, so about 64% of floors get none.
    /// </summary>
    public void AddHiepentoEnemy(ref List<EnemyData> listEnemy)
    {
        var number = 0;
        var random = UnityEngine.Random.Range(0, 100);
        if (random < 1)
            number = 4;
        else if (random < 6)
            number = 3;
        else if (random < 16)
            number = 2;
        else if (random < 36)
            number = 1;
        for (int i = 0; i < number; i++)
        {
            var type = EnemyType.BabyEntry;
            // The type depends on FloorID, while the stats come from
            // DungeonGameManager.FloorNumber.
            if (FloorID >= 55 && FloorID <= 60)
            {
                type = EnemyType.Cyclops;
            }
            EnemyData data = CreateEnemyWithType(type);
            data.SetEnemyDataByFloor(DungeonGameManager.FloorNumber);
            listEnemy.Add(data);
        }
    }

    /// <summary>
    /// Makes ObstacleNumber default obstacles; zero or a negative count yields an empty list.
    /// </summary>
    public List<ObstacleData> GetListObstalceInFloor()
    {
        List<ObstacleData> list = new List<ObstacleData>();
        for (var i = 0; i < ObstacleNumber; i++)
        {
            ObstacleData data = new ObstacleData();
            list.Add(data);
        }
        return list;
    }

    public void CalculateEnemyInfoByFloor(EnemyData data)
    {
    }

    /// <summary>
    /// Uses the enum's integer value as an index into GameDataParamater.ListEnemy, so the enum
    /// order must match that list.
    /// </summary>
    public EnemyData CreateEnemyWithType(EnemyType type)
    {
        EnemyData data = new EnemyData(GameDataParamater.ListEnemy[(int)type]);
        return data;
    }

    public void RandomObstalce()
    {
        var listObj = GetListObstalceInFloor();
        for (var i = 0; i < listObj.Count; i++)
        {
            // Each reroll draws a fresh room, so the loop ends only once some eligible room still
            // has obstacle space.
            var roomIndex = RandomRoomForObstacle();
            var room = Rooms[roomIndex];
            // Rerolls while the room is full or is the monster house.
            while (room.CheckFullObstacleInRoom() || CheckAvaiableInsertObjectToRoom(roomIndex) == false)
            {
                roomIndex = RandomRoomForObstacle();
                room = Rooms[roomIndex];
            }
            room.AddObstalce(listObj[i]);
        }
    }
    /// <summary>
    /// Enemies have no per-room cap, only the monster house exclusion.
    /// </summary>
    public void RandomEnemy()
    {
        for (var i = 0; i < ListEnemy.Count; i++)
        {
            var roomIndex = RandomRoomForEnemy();
            while (CheckAvaiableInsertObjectToRoom(roomIndex) != true)
            {
                roomIndex = RandomRoomForEnemy();
            }
            var room = Rooms[roomIndex];
            room.AddEnemy(ListEnemy[i]);
        }
    }
    public void RandomFireTrap()
    {
        for (var i = 0; i < FireTrapNumber; i++)
        {
            var roomIndex = RandomRoomForTrap();
            var room = Rooms[roomIndex];
            // Rerolls while the room is over its cap or is the monster house. The check uses > so
            // a room can hold one trap above the MAX constant.
            while (room.GetNumberTrapByType(TrapType.Fire) > MAX_FIRE_TRAP_IN_ROOM || CheckAvaiableInsertObjectToRoom(roomIndex) == false)
            {
                roomIndex = RandomRoomForTrap();
                room = Rooms[roomIndex];
            }
            room.AddTrap(TrapType.Fire);
        }
    }

    public void RandomArrowTrap()
    {
        for (var i = 0; i < ArrowTrapNumber; i++)
        {
            var roomIndex = RandomRoomForTrap();
            var room = Rooms[roomIndex];
            // Same comparison as for fire traps, so a room can end with MAX_ARROW_TRAP_IN_ROOM + 1
            // = 3 arrow traps.
            while (room.GetNumberTrapByType(TrapType.Arrow) > MAX_ARROW_TRAP_IN_ROOM || CheckAvaiableInsertObjectToRoom(roomIndex) == false)
            {
                roomIndex = RandomRoomForTrap();
                room = Rooms[roomIndex];
            }
            room.AddTrap(TrapType.Arrow);
        }
    }

    /// <summary>
    /// Places exactly two mana traps with no per-room cap, whatever the floor settings say.
    /// </summary>
    public void RandomManaTrap()
    {
        for (var i = 0; i < 2; i++)
        {
            var roomIndex = RandomRoomForTrap();
            var room = Rooms[roomIndex];
            while (CheckAvaiableInsertObjectToRoom(roomIndex) == false)
            {
                roomIndex = RandomRoomForTrap();
                room = Rooms[roomIndex];
            }
            room.AddTrap(TrapType.Mana);
        }
    }

    public void RandomNeedleTrap()
    {
        for (var i = 0; i < NeedleTrapNumber; i++)
        {
            var roomIndex = RandomRoomForTrap();
            var room = Rooms[roomIndex];
            // With the same comparison, a room can hold up to 5 needle traps.
            while (room.GetNumberTrapByType(TrapType.Needle) > MAX_NEEDLE_TRAP_IN_ROOM || CheckAvaiableInsertObjectToRoom(roomIndex) == false)
            {
                roomIndex = RandomRoomForTrap();
                room = Rooms[roomIndex];
            }
            room.AddTrap(TrapType.Needle);
        }
    }
    /// <summary>
    /// Returns false only for the monster house; while the index is -1 every room passes.
    /// </summary>
    public bool CheckAvaiableInsertObjectToRoom(int roomId)
    {
        if (MonsterHouseRoomIndex == roomId)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Places GetRemainTreasure weighted chests, then always adds one box of type 2 and one of type
    /// 4, then the saved death-ruby chest and the present ruby.
    /// </summary>
    public void RandomTreasureBox()
    {
        // Weights for GameDataParamater.TreasureBoxData indices 0..12, summing to 100; an entry
        // with weight 0 is never picked.
        var rate = new int[]
        {
            40,40,0,0,0,0,6,2,1,6,2,1,2
        };
        var number = GetRemainTreasure();
        for (var i = 0; i < number; i++)
        {
            // Walks the running sums. For ran 85 the sums go 40, 80, stay at 80 through entries
            // 2-5, then reach 86 at index 6, the first sum above 85, so box 6 is chosen.
            var ran = UnityEngine.Random.Range(0, 100);
            var r = 0;
            for (var j = 0; j < rate.Length; j++)
            {
                r += rate[j];
                if (ran < r)
                {
                    var data = new TreasureData(GameDataParamater.TreasureBoxData[j]);
                    if (j == 0)
                    {
                        // Integer Range has an exclusive upper bound, hence the +1 to include
                        // TreasureRubyMax.
                        data.NumberRuby = UnityEngine.Random.Range(TreasureRubyMin, TreasureRubyMax + 1);
                    }
                    else if (j == 1)
                    {
                        data.NumberRuby = UnityEngine.Random.Range(TreasureRubyMin, TreasureRubyMax + 1);
                    }
                    else
                    {
                        data.NumberRuby = 0;
                    }
                    var roomIndex = RandomRoomForTreasureBox();
                    while (CheckAvaiableInsertObjectToRoom(roomIndex) != true)
                    {
                        roomIndex = RandomRoomForTreasureBox();
                    }
                    var room = Rooms[roomIndex];
                    room.AddTreasureBox(data);
                    // Stops at the first matching weight so each roll places exactly one chest.
                    break;
                }
            }
        }
        // These two boxes are added on every floor and are not part of the RemainTreasureBox
        // count.
        var treasureChest = new TreasureData(GameDataParamater.TreasureBoxData[2]);
        var treasureRoomIndex = RandomRoomForTreasureBox();
        while (CheckAvaiableInsertObjectToRoom(treasureRoomIndex) != true)
        {
            treasureRoomIndex = RandomRoomForTreasureBox();
        }
        var treasureRoom = Rooms[treasureRoomIndex];
        treasureRoom.AddTreasureBox(treasureChest);

        var normalChest = new TreasureData(GameDataParamater.TreasureBoxData[4]);
        var normalChestRoomIndex = RandomRoomForTreasureBox();
        while (CheckAvaiableInsertObjectToRoom(normalChestRoomIndex) != true)
        {
            normalChestRoomIndex = RandomRoomForTreasureBox();
        }
        var normalRoom = Rooms[normalChestRoomIndex];
        normalRoom.AddTreasureBox(normalChest);
        CreateTreasureDeathRuby();
        CreatePresentRuby();
    }

    public void CreatePresentRuby()
    {
        // Puts 50 rubies in room 0 on floor 2 while UserData.PresentRuby is 0; room 0 is used
        // directly, without a reroll.
        if (UserData.PresentRuby == 0 && FloorID == 2)
        {
            var deathRuby = new TreasureData(GameDataParamater.TreasureBoxData[14]);
            deathRuby.NumberRuby = 50;
            Rooms[0].AddTreasureBox(deathRuby);
        }
    }

    public void CreateTreasureDeathRuby()
    {
        // The saved amount comes back on the floor where it was recorded; both UserData fields are
        // cleared here, so it is placed only once.
        if (UserData.DeathRubyFloor > 0 && UserData.DeathRubyFloor == FloorID)
        {
            var deathRuby = new TreasureData(GameDataParamater.TreasureBoxData[5]);
            deathRuby.NumberRuby = UserData.DeathRubyNumber;
            UserData.DeathRubyNumber = 0;
            UserData.DeathRubyFloor = 0;
            var roomIndex = RandomRoomForTreasureBox();
            while (CheckAvaiableInsertObjectToRoom(roomIndex) != true)
            {
                roomIndex = RandomRoomForTreasureBox();
            }
            var room = Rooms[roomIndex];
            room.AddTreasureBox(deathRuby);
        }
    }
    /// <summary>
    /// Contents are placed only after the retry loop, so a retry throws away nothing but doors.
    /// </summary>
    public void CreateFloorData(int id)
    {
        FloorID = id;
        CreateAllRoomData();
        while (!GaltatoFindShortestPath.CheckExitAllPath(0, ConvertFloorStreetToMatrix()))
        {
            CreateAllRoomData();
        }
        // Floors share settings in threes: floors 1-3 use index 0 and 4-6 use index 1, so floor 7
        // gives (7 - 1) / 3 = 2.
        var index = (FloorID-1) / 3;
        InitFloorData(GetFloorDataFromIndex(index));
        // The way into room 15 is added here, after the path check, which only covers rooms 0..14.
        CreateBossRoom();
    }

    /// <summary>
    /// Rooms are appended in id order because CreateRoomData reads the neighbours at id - 1 and id
    /// - 4, which must already be in the list.
    /// </summary>
    public void CreateAllRoomData()
    {
        Rooms = new List<RoomData>();
        for (var i = 0; i < ROOM_NUMBER; i++)
        {
            // On the tutorial's first floor, slots 0 and 4 are fixed special rooms instead of
            // rolled ones.
            if(DungeonGameManager.Instance.CheckIsTutorial() && FloorID == 1)
            {
                if(i == 0 || i == 4)
                {
                    if(i == 0)
                    {
                        RoomData room = new RoomData();
                        room.InitTutorialRoom();
                        Rooms.Add(room);
                    }else if(i == 4)
                    {
                        RoomData room = new RoomData();
                        room.InitMonsterHouseRoomForTutorial();
                        Rooms.Add(room);
                    }
                    continue;
                }
            }
            Rooms.Add(CreateRoomData(i));
        }
    }

    /// <summary>
    /// Builds an adjacency matrix for rooms 0..14 only. Cell [i, j] is 1 when room i has a door
    /// toward j: Left leads to i + 1, Right to i - 1, Top to i + 4 and Bottom to i - 4. For
    /// example, a Top door in room 5 sets [5, 9].
    /// </summary>
    public int[,] ConvertFloorStreetToMatrix()
    {
        var matrix = new int[15, 15];
        for(var i = 0; i < 15; i++)
        {
            var room = Rooms[i];
            for(var j = 0; j < 15; j++)
            {
                if(j == i+1)
                {
                    if (room.CheckExitDoor(DoorPos.Left))
                    {
                        matrix[i, j] = 1;
                    }
                }else if(j == i - 1)
                {
                    if (room.CheckExitDoor(DoorPos.Right))
                    {
                        matrix[i, j] = 1;
                    }
                }
                else if (j == i + 4)
                {
                    if (room.CheckExitDoor(DoorPos.Top))
                    {
                        matrix[i, j] = 1;
                    }

                }
                else if (j == i - 4)
                {
                    if (room.CheckExitDoor(DoorPos.Bottom))
                    {
                        matrix[i, j] = 1;
                    }
                }
                else
                {
                    matrix[i, j] = 0;
                }
            }
        }
        return matrix;
    }

    /// <summary>
    /// Indices past the end of the table reuse its last row, so deeper floors keep the final
    /// settings.
    /// </summary>
    public FloorDataFile GetFloorDataFromIndex(int index)
    {
        if(GameDataParamater.FloorData.Count <= index)
        {
            index = GameDataParamater.FloorData.Count - 1;
        }
        return GameDataParamater.FloorData[index];
    }

    /// <summary>
    /// Opens room 15 from one of its two neighbours at random: either a key door on room 14's Left
    /// with a Right door on 15, or a key door on room 11's Top with a Bottom door on 15. Floors 3,
    /// 6, 9 and so on put the boss there; other floors put the next-floor door on its Top.
    /// </summary>
    public void CreateBossRoom()
    {
        var ran = UnityEngine.Random.Range(0, 2);
        if (ran == 0)
        {
            Rooms[14].AddKeyDoor(DoorPos.Left);
            Rooms[15].AddNormalDoor(DoorPos.Right);
        }
        else
        {
            Rooms[11].AddKeyDoor(DoorPos.Top);
            Rooms[15].AddNormalDoor(DoorPos.Bottom);
        }
        if(FloorID % 3 == 0)
        {
            Rooms[15].AddBoss((EnemyType)Boss);
            Rooms[15].AddBossDoor();
            Rooms[15].AddPrisonDoor();
        }
        else
        {
            Rooms[15].AddNextFloorDoor(DoorPos.Top);
        }
        CreateBossRoomOfTrap();
    }

    public void AddElevatorAndPreviousDoor()
    {
        // Floors 1, 4, 7 and so on, the first floor of each settings group, get an elevator in
        // room 0.
        if ((FloorID-1) % 3 == 0)
        {
            Rooms[0].AddElevatorDoor();
        }
        if (UserData.Tutorial != 0)
        {
            Rooms[0].AddPreviousFloorDoor(DoorPos.Bottom);
        }
    }

    public void CreateMonsterHouse()
    {
        if(MonsterHouseRoomIndex == -1)
        {
            return;
        }
        // Integer Range bounds are exclusive, so this gives 15-20 enemies, 0-2 for each of the
        // first two trap loops, 2-5 needle traps and 1-2 chests.
        var number = UnityEngine.Random.Range(15, 21);
        var fire = UnityEngine.Random.Range(0, 3);
        var arrow = UnityEngine.Random.Range(0, 3);
        var needle = UnityEngine.Random.Range(2, 6);
        var treasure = UnityEngine.Random.Range(1, 3);
        for(var j = 0; j < fire; j++)
        {
            Rooms[MonsterHouseRoomIndex].AddTrap(TrapType.Arrow);
        }

        for (var j = 0; j < arrow; j++)
        {
            Rooms[MonsterHouseRoomIndex].AddTrap(TrapType.Fire);
        }

        for (var j = 0; j < needle; j++)
        {
            Rooms[MonsterHouseRoomIndex].AddTrap(TrapType.Needle);
        }
        // Enemy types are drawn uniformly from those with a positive ratio.
        var listEnemy = GetListTypeEnemyInFloor();
        for (var i = 0; i < number; i++)
        {
            var index = UnityEngine.Random.Range(0, listEnemy.Count);
            EnemyData data = CreateEnemyWithType(listEnemy[index]);
            data.SetEnemyDataByFloor(DungeonGameManager.FloorNumber);
            Rooms[MonsterHouseRoomIndex].AddEnemy(data);
        }
        for (var i = 0; i < treasure; i++)
        {
            var data = new TreasureData(GameDataParamater.TreasureBoxData[0]);
            // Monster house chests always hold TreasureRubyMin rubies.
            data.NumberRuby = TreasureRubyMin;
            Rooms[MonsterHouseRoomIndex].AddTreasureBox(data);
        }
    }
    public void CreateEnemyForBossRoom()
    {
        // Gives 7 to 9 enemies, because the upper bound is exclusive.
        var number = UnityEngine.Random.Range(7, 10);
        var listEnemy = GetListTypeEnemyInFloor();
        for (var i = 0; i < number; i++)
        {
            var index = UnityEngine.Random.Range(0, listEnemy.Count);
            EnemyData data = CreateEnemyWithType(listEnemy[index]);
            data.SetEnemyDataByFloor(DungeonGameManager.FloorNumber);
            Rooms[15].AddEnemy(data);
        }
        Rooms[15].DoorType = RoomDoorType.Prison;
    }

    public void CreateBossRoomOfTrap()
    {
        // Range(1, 9) yields 1..8. The enum takes that value, and ListBossRoom is read at ran - 1,
        // which is 0..7.
        var ran = UnityEngine.Random.Range(1, 9);
        Rooms[15].BossRoom = (BossRoomType)ran;
        Rooms[15].AddTrapAndObstacleForBossRoom(GameDataParamater.ListBossRoom[ran-1]);
    }

    /// <summary>
    /// A room gets its own rolled Top and Left doors, plus Right and Bottom doors that mirror a
    /// neighbour's Left or Top door, so each link exists on both sides.
    /// </summary>
    public RoomData CreateRoomData(int id)
    {
        var room = new RoomData();
        room.RoomID = id;
        room.DoorList = CreateDoorFromRoomID(id);
        var bonusDoor = GetDoorWithRightRoom(id);
        if (bonusDoor != null)
        {
            room.DoorList.Add(bonusDoor);
        }
        bonusDoor = GetDoorWithBottomRoom(id);
        if (bonusDoor != null)
        {
            room.DoorList.Add(bonusDoor);
        }
        return room;
    }

    /// <summary>
    /// Checks the room below at id - 4; if it has a Top door, this room gets a Bottom door. Row 0
    /// has no room below it. Room 6, for example, checks room 2.
    /// </summary>
    public DoorData GetDoorWithBottomRoom(int room_id)
    {
        var row = room_id / 4;
        if (row == 0)
        {
            return null;
        }
        var roomId = (row - 1) * 4 + room_id % 4;
        var bottomRoom = GetRoomByRoomID(roomId);
        for(var i = 0; i < bottomRoom.DoorList.Count; i++)
        {
            var data = bottomRoom.DoorList[i];
            if (data.Pos == DoorPos.Top)
            {
                return new DoorData() { Pos = DoorPos.Bottom };
            }
        }
        return null;
    }

    /// <summary>
    /// Checks id - 1 in the same row; if that room has a Left door, this room gets a Right door, so
    /// Left points toward higher ids. Column 0 has no such neighbour. Room 6, for example, checks
    /// room 5.
    /// </summary>
    public DoorData GetDoorWithRightRoom(int room_id)
    {
        var column = room_id % 4;
        if (column == 0)
        {
            return null;
        }
        var roomId = (room_id / 4) * 4 + column - 1;
        var rightRoom = GetRoomByRoomID(roomId);
        for (var i = 0; i < rightRoom.DoorList.Count; i++)
        {
            var data = rightRoom.DoorList[i];
            if (data.Pos == DoorPos.Left)
            {
                return new DoorData() { Pos = DoorPos.Right };
            }
        }
        return null;
    }

    public RoomData GetRoomByRoomID(int room_id)
    {
        return Rooms[room_id];
    }
    /// <summary>
    /// Rows 0-2 in columns 0-2 roll Top and/or Left. Rooms 12 and 13 get only Left, and rooms 3 and
    /// 7 get only Top. Rooms 11, 14 and 15 get none of their own, so room 15 is reached only
    /// through the doors CreateBossRoom adds.
    /// </summary>
    public List<DoorData> CreateDoorFromRoomID(int room_id)
    {
        var listDoor = new List<DoorData>();

        if (room_id / 4 == 3)
        {
            if (room_id < 14)
            {
                listDoor = CreateLeftDoor();
            }
        }else if (room_id % 4 == 3)
        {
            if (room_id != 11)
            {
                listDoor = CreateTopDoor();
            }
        }
        else
        {
            listDoor = CreateTopLeftDoor();
        }
        return listDoor;
    }

    /// <summary>
    /// Rolls 1 to maxDoor doors and picks distinct positions by removing each pick from randomList.
    /// The list must hold at least maxDoor entries and is used up in the process. DoorID records
    /// the pick order.
    /// </summary>
    public List<DoorData> CreateDoorData(List<int> randomList, int maxDoor)
    {
        var listDoor = new List<DoorData>();
        var door = 1;
        if (maxDoor > 1)
        {
            door = UnityEngine.Random.Range(1, maxDoor + 1);
        }
        for (var i = 0; i < door; i++)
        {
            var doorData = new DoorData();
            int index = UnityEngine.Random.Range(0, randomList.Count);
            doorData.DoorID = i;
            doorData.Pos = (DoorPos)randomList[index];
            randomList.RemoveAt(index);
            listDoor.Add(doorData);
        }
        return listDoor;
    }
    public List<DoorData> CreateTopLeftDoor()
    {
        var randomList = new List<int>() { (int)DoorPos.Top, (int)DoorPos.Left };
        var maxRandom = 2;
        return CreateDoorData(randomList, maxRandom);
    }

    public List<DoorData> CreateLeftDoor()
    {
        var randomList = new List<int>() { (int)DoorPos.Left };
        var maxRandom = 1;
        return CreateDoorData(randomList, maxRandom);
    }

    public List<DoorData> CreateTopDoor()
    {
        var randomList = new List<int>() { (int)DoorPos.Top };
        var maxRandom = 1;
        return CreateDoorData(randomList, maxRandom);
    }

    public void CheckClearRoom()
    {
        for(var i = 0; i < Rooms.Count; i++)
        {
            Rooms[i].CheckClearRoomByEnemy();
        }
    }

    /// <summary>
    /// Candidates need at least numberEnemy enemies and must not be rooms 0, 11, 14 or 15, the
    /// monster house, a room with a treasure key, or, in the tutorial, index 0 or 4. If too few
    /// qualify, they all get a door and the rest is sought at a threshold one lower. For example, 3
    /// doors with only one room at 3+ enemies gives that room a door, then recurses for 2 doors at
    /// 2 enemies.
    /// </summary>
    public void AddPrisonDoor(int numberDoor, int numberEnemy)
    {
        var list = new List<RoomData>();
        for(var i = 0; i < Rooms.Count; i++)
        {
            if(Rooms[i].GetNumberEnemy()>= numberEnemy &&
                Rooms[i].RoomID != 0 && 
                Rooms[i].RoomID !=15 && 
                i != MonsterHouseRoomIndex &&
                Rooms[i].CheckExitTreasureKey() == false&&
                Rooms[i].RoomID != 11 && Rooms[i].RoomID != 14
                )
            {
                if (DungeonGameManager.Instance.CheckIsTutorial())
                {
                    if (i == 0 || i == 4)
                    {
                        continue;
                    }
                }
                list.Add(Rooms[i]);
            }
        }
        if(numberDoor > list.Count)
        {
            for(var i = 0; i < list.Count; i++)
            {
                list[i].AddPrisonDoor();
            }
            AddPrisonDoor(numberDoor - list.Count, numberEnemy - 1);
        }
        else
        {
            // Enough candidates: picks numberDoor distinct rooms by removing each pick.
            for (var i = 0; i < numberDoor; i++)
            {
                var index = UnityEngine.Random.Range(0, list.Count);
                list[index].AddPrisonDoor();
                list.RemoveAt(index);
            }
        }
    }

    public void CreateAdsItem()
    {
        // About half of floors get one ads box in a random room.
        var rate = UnityEngine.Random.Range(0, 100);
        if (rate < 50)
        {
            var type = TreasureData.RandomAdsType();
            var data = new TreasureData(TreasureBoxType.Ads);
            data.Ads = type;
            var roomIndex = RandomAdsHouse();
            var room = Rooms[roomIndex];
            room.AddTreasureBox(data);
        }
    }

    public void CreateTwitterAndReviewItem()
    {
        // Matches floors 4, 7, 10 and on, where FloorID - 1 is divisible by 3 and FloorID is above
        // 3.
        if((FloorID-1) % 3 == 0 && FloorID > 3)
        {
            var room = Rooms[0];
            room.AddTreasureBox(new TreasureData(TreasureBoxType.PostTwitter) { NumberRuby = UnityEngine.Random.Range(TreasureRubyMin, TreasureRubyMax + 1) });
            // The review box appears only while UserData.IsReview is 0.
            if(UserData.IsReview == 0)
            {
                var data = new TreasureData(TreasureBoxType.Review);
                room.AddTreasureBox(data);
            }            
        }
    }

    /// <summary>
    /// Range(0, 15) gives 0..14, so room 15 is never picked; during the tutorial, 0 and 4 are
    /// rerolled. The other RandomRoomFor helpers and RandomAdsHouse below follow the same rule.
    /// </summary>
    public int RandomRoomForEnemy()
    {
        if (DungeonGameManager.Instance.CheckIsTutorial())
        {
            var roomIndex = UnityEngine.Random.Range(0, 15);
            while (roomIndex == 0 || roomIndex == 4)
            {
                roomIndex = UnityEngine.Random.Range(0, 15);
            }
            return roomIndex;
        }
        return UnityEngine.Random.Range(0, 15);
    }

    public int RandomRoomForTrap()
    {
        if (DungeonGameManager.Instance.CheckIsTutorial())
        {
            var roomIndex = UnityEngine.Random.Range(0, 15);
            while (roomIndex == 0 || roomIndex == 4)
            {
                roomIndex = UnityEngine.Random.Range(0, 15);
            }
            return roomIndex;
        }
        return UnityEngine.Random.Range(0, 15);
    }

    public int RandomRoomForObstacle()
    {
        if (DungeonGameManager.Instance.CheckIsTutorial())
        {
            var roomIndex = UnityEngine.Random.Range(0, 15);
            while (roomIndex == 0 || roomIndex == 4)
            {
                roomIndex = UnityEngine.Random.Range(0, 15);
            }
            return roomIndex;
        }
        return UnityEngine.Random.Range(0, 15);
    }

    public int RandomRoomForTreasureBox()
    {
        if (DungeonGameManager.Instance.CheckIsTutorial())
        {
            var roomIndex = UnityEngine.Random.Range(0, 15);
            while (roomIndex == 0 || roomIndex == 4)
            {
                roomIndex = UnityEngine.Random.Range(0, 15);
            }
            return roomIndex;
        }
        return UnityEngine.Random.Range(0, 15);
    }

    public int RandomMonsterHouseRoom()
    {
        if (DungeonGameManager.Instance.CheckIsTutorial())
        {
            var roomIndex = UnityEngine.Random.Range(0, 15);
            while (roomIndex == 0 || roomIndex == 4)
            {
                roomIndex = UnityEngine.Random.Range(0, 15);
            }
            return roomIndex;
        }
        return UnityEngine.Random.Range(0, 15);
    }

    public int RandomAdsHouse()
    {
        if (DungeonGameManager.Instance.CheckIsTutorial())
        {
            var roomIndex = UnityEngine.Random.Range(0, 15);
            while (roomIndex == 0 || roomIndex == 4)
            {
                roomIndex = UnityEngine.Random.Range(0, 15);
            }
            return roomIndex;
        }
        return UnityEngine.Random.Range(0, 15);
    }

    /// <summary>
    /// In the saved count, -1 means all enemies were killed, so the count becomes 0 and -1 stays
    /// saved. A positive value is a resumed count. A value of 0 means there is no saved state, and
    /// the table value is kept.
    /// </summary>
    public void SetRemainEnemy()
    {
        var remaining = UserData.RemainEnemyInFloor;
        if (remaining == -1)
        {
            EnemyNumber = 0;
        }
        else if (remaining > 0)
        {
            EnemyNumber = remaining;
        }
        UserData.RemainEnemyInFloor = EnemyNumber == 0 ? -1 : EnemyNumber;
    }
    /// <summary>
    /// Same encoding as enemies: 0 means no saved state (roll 3 to 5 chests), and -1 means none
    /// remain, which stays saved.
    /// </summary>
    public int GetRemainTreasure()
    {
        var remaining = UserData.RemainTreasureBox;
        if (remaining == 0)
        {
            remaining = UnityEngine.Random.Range(3, 6);

        }
        else if (remaining <= -1)
        {
            remaining = 0;
        }
        UserData.RemainTreasureBox = remaining == 0 ? -1 : remaining;
        return remaining;
    }
    /// <summary>
    /// Adds remove, which defaults to -1. A result of 0 is stored as -1 because 0 means no saved
    /// state, so 1 + (-1) becomes -1.
    /// </summary>
    public void ReduceEnemyNumber(int remove = -1)
    {
        var remaining = UserData.RemainEnemyInFloor;
        remaining += remove;
        if (remaining == 0)
        {
            remaining = -1;
        }
        UserData.RemainEnemyInFloor = remaining;
    }
    /// <summary>
    /// Uses the same encoding as ReduceEnemyNumber, for chests.
    /// </summary>
    public void ReduceTreasureBoxNumber(int remove = -1)
    {
        var remaining = UserData.RemainTreasureBox;
        remaining += remove;
        if (remaining == 0)
        {
            remaining = -1;
        }
        UserData.RemainTreasureBox = remaining;
    }
}
