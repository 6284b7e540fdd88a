/*
 * Runs one dungeon scene. On start it reads the saved floor and recipe list from user data, builds
 * that floor and runs the player in from node 45. Taps on nodes, doors, enemies, treasure boxes
 * and ad items go through the Movement methods. If the target is next to the player, these act at
 * once; otherwise they ask the room for a shortest path and hand it to the player. Leaving by a
 * door goes through GetNextRoom and a background tween, and MoveToNewRoomFinish rebuilds the next
 * room. A floor change goes through ChangeFloor back into InitNewFloor. The public static
 * DungeonStage, FloorNumber and CurrentRoom carry the shared progress state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from Singleton&lt;DungeonGameManager&gt;, so other code and this class itself reach the
/// scene's manager through Singleton&lt;DungeonGameManager&gt;.Instance.
/// </summary>
public class DungeonGameManager : Singleton<DungeonGameManager>
{
    public PickupCollectionController PickupCollection;
    public ElevatorWindowController ElevatorWindow;

    void Awake()
    {
        // Only forwards to the Singleton base Awake, so whatever the base does there still runs
        // for this component.
        base.Awake();
    }

	// Use this for initialization
	void Start ()
    {	
        Singleton<SoundManager>.Instance.PlayBGM(SoundName.BG_MUSIC);
        Singleton<PopupController>.Instance.HideLoading();

        // Static fields keep their values across scene loads in the same process, so room and
        // stage are reset here before the floor is built.
        CurrentRoom = 0;   
        DungeonStage = DungeonGameStage.None;

        // Must come before InitNewFloor, because FloorData.CreateFloorData builds the floor for
        // whatever FloorNumber holds.
        FloorNumber = UserData.CurrentFloor;
        Player.LoadPlayerDataWhenStart();

        // Builds a new list holding the same elements, so adding or removing entries here does not
        // change the list kept in UserData.
        SaveReceipeData = new List<RecipeData>(UserData.ReceipeData);

        // Called without the elevator flag, so the player data starts with 38 rather than 26.
        InitNewFloor();
                
        // Runs the entry walk: it waits 0.8 s, then tweens the player in from node 45.
        StartCoroutine(StartMoveWhenStartGame());

        // Only records the step here; the tutorial popup itself opens in
        // FinishMoveToNewFloorOfFirstRoom once the entry walk ends.
        if (CheckIsTutorial())
        {
            Tutorial = TutorialStep.One;
        }   
	}

    // Update is called once per frame
    void Update()
    {
        // Copies the static room index into an instance field every frame; Unity shows instance
        // fields in the Inspector but not static ones.
        RoomNumber = CurrentRoom;
    }

    public HeaderController Header;

    public RoomController Room;

    public PlayerObject Player;

    /// <summary>
    /// Switched on by ShowDieAnimation and off by HideDieAnimation.
    /// </summary>
    public GameObject DieAinmation;

    /// <summary>
    /// Set to None in Start and to Play by InitNewFloor; other code can change it through
    /// ChangeDungeonStage.
    /// </summary>
    public static DungeonGameStage DungeonStage;
    
    /// <summary>
    /// Overwritten from UserData.CurrentFloor in Start, then changed by the floor moves and
    /// ChangeFloor.
    /// </summary>
    public static int FloorNumber = 1;

    /// <summary>
    /// Index into FloorData.Rooms. GetNextRoom steps it by ±1 or ±4, so rooms are treated as a grid
    /// four wide.
    /// </summary>
    public static int CurrentRoom;

    public int RoomNumber;

    public BossRoomWindow BossRoom;

    /// <summary>
    /// Set true only by NotUseDiamon; until then BackToTitle returns without doing anything.
    /// </summary>
    public bool isCanBackToTitle;

    /// <summary>
    /// Compared by enum order in CheckIsTutorialOfMonsterHouse.
    /// </summary>
    public TutorialStep Tutorial;

    public Sprite DemanBoxSprite;

    public Sprite FoodNameDefault;

    #region Floor

    /// <summary>
    /// Rebuilt for every floor by CreateFloorData; Rooms holds each room's state, including whether
    /// it has been cleared.
    /// </summary>
    public FloorData FloorData = new FloorData();
    public List<DoorSpriteByFloor> DoorSprite = new List<DoorSpriteByFloor>();

    public List<Sprite> EnemyFoodSprite = new List<Sprite>();

    public List<Sprite> RoomNodeLightSprite = new List<Sprite>();
    public List<Sprite> ObstalceSprite = new List<Sprite>();
    public List<Sprite> FireSpriteList = new List<Sprite>();
    public List<Sprite> ArrowSpriteList = new List<Sprite>();

    #endregion

    #region Save SwordStone Data

    public List<RecipeData> SaveReceipeData = new List<RecipeData>();    

    #endregion

    /// <summary>
    /// The order matters. FloorData has to be created before InitRoomInfo, which indexes
    /// FloorData.Rooms[CurrentRoom]. CurrentRoom is set to 0 first, so every floor starts in room
    /// 0.
    /// </summary>
    public void InitNewFloor(bool byElevator = false)
    {
        Header.InitBackgroundByFloor();
        Room.InitBackgroundByFloor();

        CurrentRoom = 0;
        // Elevator arrivals start the player data with 26 instead of 38.
        if (!byElevator)
        {
            Player.InitPlayerData(38);
        }
        else
        {
            Player.InitPlayerData(26);
        }

        Player.HideWhenChangeRoom();

        DungeonStage = DungeonGameStage.Play;

        //Sinh quai vat
        
        FloorData.CreateFloorData(DungeonGameManager.FloorNumber); 

        
        Header.InitHeaderView();
                                                         
        // The room is built only after the header, once the new FloorData exists.
        InitRoomInfo();

        // Closes a prison door in an uncleared room and opens the boss window if a live boss is
        // present.
        CheckPrisonDoor();
    }

    /// <summary>
    /// Called for a new floor and again from MoveToNewRoomFinish; by then Player.Data.CurrentNode
    /// must already hold the entry node.
    /// </summary>
    public void InitRoomInfo()
    {
        Room.InitRoomObject();
        Room.CreateDoor();
        Player.InitPlayer();

        Room.CreateListObstacle();
        Room.CreateListTrap();

        Room.TreasureBox.CreateListTreasureBox();
        // Enemies spawn only in rooms not yet marked cleared, so a cleared room comes back empty
        // when the player returns to it.
        if (!FloorData.Rooms[CurrentRoom].CheckClearRoom())
        {
            CreateCharacterForRoom();
        }

        Singleton<HeaderController>.Instance.ViewRemainLineMoveNumber();
    }

    #region Movement

    /// <summary>
    /// Puts the player in Run state for the 0.8 s wait; MoveCharacter ignores taps until the stage
    /// returns to None.
    /// </summary>
    public IEnumerator StartMoveWhenStartGame()
    {
        Player.MoveStage = MovePlayerStage.Run;

        Singleton<SoundManager>.Instance.PlaySE(SoundName.KAIDAN);

        yield return new WaitForSeconds(0.8f);

        Player.ShowWhenFinishMoveToNewRoom();
        MoveCharacterToNewFloor();
    }

    public void CreateCharacterForRoom()
    {
        Room.CreateListEnemy();
        Room.ViewTargetWhenNeightborWithEnemy(Player.Data.CurrentNode);
    }    

    /// <summary>
    /// Sets a 0.3 s move time, then uses the normal MoveCharacter rules. Nothing moves if the
    /// player is already on node 24, is mid-move or cannot move.
    /// </summary>
    public void MoveCharacterToFairyFood()
    {
        Player.ChangeMoveTime(0.3f);
        RoomNodeObject endNode = Room.GetNodeByNodeID(24);
        MoveCharacter(endNode);
    }

    /// <summary>
    /// Returns the step count as a float, or 0 when no path to node 10 exists. Node 3 is appended
    /// after the path ends. A three-node path therefore becomes four entries and 4 is returned.
    /// </summary>
    public float MoveCharacterToTarget()
    {
        RoomNodeObject endNode = Room.GetNodeByNodeID(10);
        PathInfo pathInfo = Room.GetShortestPathWithNeedleTrap(Player.Data.CurrentNode, endNode.RoomNodeData.NodeID);
        
        if (pathInfo != null)
        {
            pathInfo.PathList.Add(3);
            Player.InitMoveCharacter(pathInfo, MovePlayerStage.Run);
            return pathInfo.PathList.Count;
        }

        return 0;
    }
    
    /// <summary>
    /// Each nested guard drops the tap silently. A neighbouring node gets a one-step path without
    /// pathfinding. Any other node needs a shortest path, and if none is found nothing lights up
    /// and nothing moves.
    /// </summary>
    public void MoveCharacter(RoomNodeObject endNode)
    {     
        if (Player.Data.CurrentNode != endNode.RoomNodeData.NodeID)
        {
            if (Player.MoveStage == MovePlayerStage.None)
            {
                if(Player.CheckIsCanMove())
                {                    
                    if (Room.CheckNeighborNode(endNode.RoomNodeData.NodeID, Player.Data.CurrentNode))
                    {
                        endNode.EnableLightEffect();

                        PathInfo stepPath = new PathInfo();
                        stepPath.PathList.Add(endNode.RoomNodeData.NodeID);
                        
                        // The room's targets are reset from the player's current node before each
                        // new move or attack starts.
                        Room.ResetPlayerOfTargetWhenMoveOrAttack(Player.Data.CurrentNode);
                        Player.InitMoveCharacter(stepPath, MovePlayerStage.Run);
                    }
                    else
                    {
                        PathInfo pathInfo = Room.GetShortestPathWithNeedleTrap(Player.Data.CurrentNode, endNode.RoomNodeData.NodeID);
                        if (pathInfo != null)
                        {               
                            endNode.EnableLightEffect();                     
                            Room.ResetPlayerOfTargetWhenMoveOrAttack(Player.Data.CurrentNode);
                            Player.InitMoveCharacter(pathInfo, MovePlayerStage.Run);
                        }
                    }                    
                }
            }
        }
    }

    /// <summary>
    /// Returns true when a door action starts. It returns false when the player cannot move, no
    /// path exists, or the tap is turned into an attack on an enemy in front of the door.
    /// </summary>
    public bool MoveCharacterToDoor(RoomNodeObject doorNode, DoorObject doorObj)
    {
        if (Player.CheckIsCanMove())
        {
            if (Room.CheckNeighborNode(doorNode.RoomNodeData.NodeID, Player.Data.CurrentNode))
            {
                // Next to an elevator door the player does not walk; the finish-move animation is
                // started directly.
                if (doorObj.Data.Type == DoorType.Elevator)
                {
                    Player.TargetDoorObj = doorObj;
                    Player.PlayerAnimation.FinishMoveToDoor();

                    return true;
                }
                else if (doorObj.Data.Type == DoorType.Key)
                {
                    // The target door is stored before the key door opens, so the door handling
                    // that follows can find it on the player.
                    Player.TargetDoorObj = doorObj;

                    //Chua mo
                    if (doorObj.Data.IsOpen == false)
                    {                        
                        Player.TargetDoorObj.OpenKeyDoor();                        
                        Player.PlayerAnimation.FinishOpenDoor();
                    }
                    //Da mo
                    else
                    {
                        Player.PlayerAnimation.MoveToKeyDoor();                                                
                    }
                    return true;
                }
                else
                {
                    // Other door types adjacent to the player get a one-step path in RunToDoor
                    // state.
                    PathInfo pathInfo = new PathInfo();
                    pathInfo.PathList.Add(doorNode.RoomNodeData.NodeID);

                    Player.TargetDoorObj = doorObj;
                    Player.InitMoveCharacter(pathInfo, MovePlayerStage.RunToDoor);
                    return true;
                }
            }
            else
            {
                //Neu door bi chan boi needle logic se tu tiem
                RoomNodeObject enemyNode = Singleton<DungeonGameManager>.Instance.Room.RoomNode.GetEnemyBeforeDoor(doorNode);
                if (enemyNode != null)
                {
                    AttackEnemyForTap(enemyNode);
                    return false;
                }

                // The final true flag only reaches the path search here; the adjacent cases above
                // use no pathfinding.
                PathInfo pathInfo = Room.GetShortestPathWithNeedleTrap(Player.Data.CurrentNode, doorNode.RoomNodeData.NodeID, true);
                if (pathInfo != null)
                {
                    //Neu la key hoac elevator thi bo su kien mo cua di
                    if (doorObj.Data.Type == DoorType.Key || doorObj.Data.Type == DoorType.Elevator)
                    {
                        // The door node is expected to be the last path entry. Dropping it stops
                        // the player one node short of key and elevator doors.
                        pathInfo.PathList.RemoveAt(pathInfo.PathList.Count - 1);
                    }
                    // con lai mo cua tu DoorFrame
                    else
                    {
                        doorObj.OpenDoorFrame();
                    }
                    Player.TargetDoorObj = doorObj;
                    Player.InitMoveCharacter(pathInfo, MovePlayerStage.RunToDoor);

                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// An adjacent enemy is attacked at once. For a distant one, the last path entry (the enemy's
    /// node) is dropped, so the player stops next to it and MoveForAttackEnemy carries out the
    /// attack.
    /// </summary>
    public void AttackEnemyForTap(RoomNodeObject enemyNode)
    {
        if (Player.CheckIsCanMove())
        {
            if (Room.CheckNeighborNode(enemyNode.RoomNodeData.NodeID, Player.Data.CurrentNode))
            {
                Room.ResetPlayerOfTargetWhenMoveOrAttack(Player.Data.CurrentNode);

                Player.AttackEnemy(enemyNode);
            }
            else
            {
                PathInfo pathInfo = Room.GetShortestPathForAttack(Player.Data.CurrentNode, enemyNode.RoomNodeData.NodeID, true, true);
                if (pathInfo != null)
                {
                    enemyNode.EnableLightEffect();

                    pathInfo.PathList.RemoveAt(pathInfo.PathList.Count - 1);

                    Room.ResetPlayerOfTargetWhenMoveOrAttack(Player.Data.CurrentNode);
                    Player.MoveForAttackEnemy(pathInfo, enemyNode);
                }
            }
        }
    }

    /// <summary>
    /// Works like AttackEnemyForTap, but for treasure boxes, and finishes through
    /// MoveForAttackTreasureBox.
    /// </summary>
    public void AttackTreasureForTap(RoomNodeObject treasureBoxNode)
    {
        if (Player.CheckIsCanMove())
        {
            if (Room.CheckNeighborNode(treasureBoxNode.RoomNodeData.NodeID, Player.Data.CurrentNode))
            {
                Room.ResetPlayerOfTargetWhenMoveOrAttack(Player.Data.CurrentNode);

                Player.AttackTreasureBox(treasureBoxNode);
            }
            else
            {
                PathInfo pathInfo = Room.GetShortestPathForAttack(Player.Data.CurrentNode, treasureBoxNode.RoomNodeData.NodeID, true, true);
                if (pathInfo != null)
                {
                    treasureBoxNode.EnableLightEffect();

                    pathInfo.PathList.RemoveAt(pathInfo.PathList.Count - 1);

                    Room.ResetPlayerOfTargetWhenMoveOrAttack(Player.Data.CurrentNode);
                    Player.MoveForAttackTreasureBox(pathInfo, treasureBoxNode);
                }
            }
        }
    }

    /// <summary>
    /// Resets the room's targets before the CheckIsCanMove test, so they are reset even when the
    /// player cannot move. An adjacent ad item is handled at once; otherwise the player walks to
    /// the node before it in RunToAds state.
    /// </summary>
    public void OpenAdsItem(RoomNodeObject adsNode, TreasureBoxObject adsObj)
    {
        Room.ResetPlayerOfTargetWhenMoveOrAttack(Player.Data.CurrentNode);

        if (Player.CheckIsCanMove())
        {            
            if (Room.CheckNeighborNode(adsNode.RoomNodeData.NodeID, Player.Data.CurrentNode))
            {
                Player.AdsObj = adsObj;
                Player.PlayerAnimation.FinishMoveToAdsItem();
            }
            else
            {
                PathInfo pathInfo = Room.GetShortestPathForAttack(Player.Data.CurrentNode, adsNode.RoomNodeData.NodeID, true, true);                
                if (pathInfo != null)
                {
                    pathInfo.PathList.RemoveAt(pathInfo.PathList.Count - 1);
                    Player.AdsObj = adsObj;
                    Player.InitMoveCharacter(pathInfo, MovePlayerStage.RunToAds);
                }
            }
        }
    }
        
    #endregion

    #region Dungeon Stage 

    /// <summary>
    /// Static, so it can be called without the manager instance.
    /// </summary>
    public static void ChangeDungeonStage(DungeonGameStage stage)
    {
        DungeonStage = stage;
    }

    #endregion

    #region Attack

    public void FinishCharacterAttack()
    {
        Player.FinishAttack();
    }

    #endregion

    #region Change Stage Room

    /// <summary>
    /// Once the enemy list reports the room finished, the room's FloorData entry is marked cleared
    /// so InitRoomInfo will not spawn enemies there again. The door-open sound plays only in prison
    /// rooms, but the doors open in every case.
    /// </summary>
    public void CheckClearRoom()
    {
        if (Room.EnemyList.CheckFinishRoom())
        {
            FloorData.Rooms[CurrentRoom].ClearRoom();

            if (Room.Data.DoorType == RoomDoorType.Prison)
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.DOOR_OPEN);
            }
            
            Room.OpenDoorWhenDestroyAllEnemy();   
        }        
    }

    /// <summary>
    /// GetNextRoom reads Player.Data.CurrentNode, so the player must still be on the door node
    /// here; the node is only replaced later in MoveToNewRoomFinish.
    /// </summary>
    public void FinishMoveToDoor(DoorObject door)
    {
        Player.ReduceHPByChangeRoomOrFloor();
        ChangeRoom();        
        GetNextRoom(door);
    }

    /// <summary>
    /// Maps the exit node to a neighbouring room. With CurrentRoom 5: node 3 leads to room 9
    /// (Bottom), 45 to room 1 (Top), 27 to room 4 (Left) and 21 to room 6 (Right). Any other node
    /// leaves nextRoom 0 and moveType Top.
    /// </summary>
    public void GetNextRoom(DoorObject door)
    {
        int nextRoom = 0;
        MoveRoomType moveType = MoveRoomType.Top;        
        int currentId = Player.Data.CurrentNode;

        if (currentId == 3)
        {
            nextRoom = CurrentRoom + 4;
            moveType = MoveRoomType.Bottom;
        }
        else if (currentId == 27)
        {
            nextRoom = CurrentRoom - 1;
            moveType = MoveRoomType.Left;
        }
        else if (currentId == 21)
        {
            nextRoom = CurrentRoom + 1;
            moveType = MoveRoomType.Right;
        }
        else if (currentId == 45)
        {
            nextRoom = CurrentRoom - 4;
            moveType = MoveRoomType.Top;
        }

        if (door != null)
        {
            //Neu la cua boss thi mo cua
            if(door.Data.Type == DoorType.Boss)
            {
                door.OpenBossDoor();
            }            

            // Next-floor and boss doors open the change-floor popup going from floor N to N+1
            // instead of tweening the room background.
            if (door.Data.Type == DoorType.NextFloor || door.Data.Type == DoorType.Boss)
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.KAIDAN);
                Singleton<SoundManager>.Instance.PlayBGM(SoundName.BG_MUSIC);
                Singleton<PopupController>.Instance.ChangeFloor.InitChangeFloor(DungeonGameManager.FloorNumber, DungeonGameManager.FloorNumber + 1);
            }
            else if (door.Data.Type == DoorType.PreviousFloor)
            {
                Room.RoomBG.TweenBackground(moveType, ChangeBGType.PreviousFloor);
            }
            else
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.CHANGE_ROOM);
                Room.RoomBG.TweenBackground(moveType, ChangeBGType.Room);
            }
        }
        else
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.CHANGE_ROOM);
            Room.RoomBG.TweenBackground(moveType, ChangeBGType.Room);
        }
        
        // Updated for every door type. For floor changes InitNewFloor later resets it to 0.
        CurrentRoom = nextRoom;
    }  

    /// <summary>
    /// Exit node to start node in the new room: 3 gives 38, 27 gives 22, 21 gives 26 and 45 gives
    /// 10. Any other node gives 0.
    /// </summary>
    public int GetStartNodeInNewRoom()
    {
        int currentId = Player.Data.CurrentNode;
        int newNodeId = 0;
        if (currentId == 3)
        {
            newNodeId = 38;
        }
        else if (currentId == 27)
        {
            newNodeId = 22;
        }
        else if (currentId == 21)
        {
            newNodeId = 26;
        }
        else if (currentId == 45)
        {
            newNodeId = 10;
        }

        return newNodeId;
    }
    
    /// <summary>
    /// Puts the player 40 units beyond the paired door node in the new room: node 45 for an exit at
    /// 3, 21 for 27, 27 for 21 and 3 for 45. MoveCharacterToStartNode then tweens the player to the
    /// start node. Other nodes give Vector3.zero.
    /// </summary>
    public Vector3 GetLastPosInNewRoom()
    {
        int currentId = Player.Data.CurrentNode;
        Vector3 lastPos = Vector3.zero;
        if (currentId == 3)
        {
            lastPos = (Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(45).RoomNodeData.GetNodePos() + new Vector3(0f, 40f, 0f));
        }
        else if (currentId == 27)
        {
            lastPos = (Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(21).RoomNodeData.GetNodePos() + new Vector3(40f, 0f, 0f));
        }
        else if (currentId == 21)
        {
            lastPos = (Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(27).RoomNodeData.GetNodePos() + new Vector3(-40f, 0f, 0f));
        }
        else if (currentId == 45)
        {
            lastPos = (Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(3).RoomNodeData.GetNodePos() + new Vector3(0f, -40f, 0f));
        }

        return lastPos;
    }

    public void ChangeRoom()
    {                
        Player.HideWhenChangeRoom();        
    }

    public void MoveToNewRoomFinish()
    {        
        Debug.LogError("MoveToNewRoomFinish");
        Room.DestroyAllCharacterObjectWhenChangeRoom();
        Player.ResetDataWhenGoToNewRoom();

        // Both helpers read the exit node, so they must run before CurrentNode is overwritten on
        // the next line.
        Vector3 lastPos = GetLastPosInNewRoom();
        Player.Data.CurrentNode = GetStartNodeInNewRoom();

        // CurrentRoom was already moved by GetNextRoom, so this builds the room being entered.
        InitRoomInfo();

        Player.transform.localPosition = lastPos;
        MoveCharacterToStartNode();     

        Singleton<HeaderController>.Instance.ShowHeaderRoom(CurrentRoom);
    }
    
    public void MoveToNextFloorComplete()
    {
        // ChangeFloor assigns FloorNumber again from its argument, so it ends up holding this same
        // value.
        FloorNumber++;        
        ChangeFloor(FloorNumber);
    }

    public void MoveToPreviousFloorComplete()
    {
        FloorNumber--;
        ChangeFloor(FloorNumber);
    }

    /// <summary>
    /// Run state during the 0.2 s tween makes MoveCharacter ignore taps until
    /// FinishMoveToStartNodeInNewRoom sets it back to None.
    /// </summary>
    public void MoveCharacterToStartNode()
    {
        Player.ShowWhenFinishMoveToNewRoom();
        Player.MoveStage = MovePlayerStage.Run;
        LeanTween.moveLocal(Player.gameObject, Player.Data.GetCurrentPos(), 0.2f)
                .setOnComplete(FinishMoveToStartNodeInNewRoom);
    }

    public void FinishMoveToStartNodeInNewRoom()
    {
        Player.MoveStage = MovePlayerStage.None;
        // HP was reduced when the player went through the door, so death is checked once the
        // player has arrived.
        Player.CheckDie();
        CheckPrisonDoor();

        ChangeRoomMusicBG();
    }

    public void ChangeRoomMusicBG()
    {
        if (Room.CheckIsBossRoom())
        {
            Singleton<SoundManager>.Instance.PlayBGM(SoundName.BOSS_BGM);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayBGM(SoundName.BG_MUSIC);
        }
    }

    /// <summary>
    /// A previous-floor door on node 45 is opened before the player appears there, then the player
    /// tweens from node 45 to its current position.
    /// </summary>
    public void MoveCharacterToNewFloor()
    {
        RoomNodeObject startNode = Room.GetNodeByNodeID(45);
        CharacterBase stationDoor = startNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.Door);
        //Mở cửa trước khi chạy trên đất
        if (stationDoor != null)
        {
            var doorObj = stationDoor.GetComponent<DoorObject>();
            //TH di chuyển lên từ tầng trước đó
            if (doorObj.Data.Type == DoorType.PreviousFloor)
            {
                doorObj.OpenPreviousDoor();
            }
        }

        Player.MoveStage = MovePlayerStage.Run;
        Player.transform.localPosition = startNode.RoomNodeData.GetNodePos();
        Player.RunBack();       
        LeanTween.moveLocal(Player.gameObject, Player.Data.GetCurrentPos(), 0.2f)
                .setOnComplete(FinishMoveToNewFloorOfFirstRoom);
    }

    public void FinishMoveToNewFloorOfFirstRoom()
    {
        Player.MoveStage = MovePlayerStage.None;        

        if (CheckIsTutorial())
        {
            Singleton<PopupController>.Instance.Tutorial.InitTutotrial();
        }
        
        Singleton<SoundManager>.Instance.PlayBGM(SoundName.BG_MUSIC);
        Player.CheckDie();
        RoomNodeObject startNode = Room.GetNodeByNodeID(45);
        CharacterBase stationDoor = startNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.Door);
        if (stationDoor != null)
        {
            var doorObj = stationDoor.GetComponent<DoorObject>();
            // Closes the door after 0.3 s; HidePreviousDoor checks the type again before closing
            // it.
            StartCoroutine(HidePreviousDoor(doorObj));
        }
        
        ShowFloorMessage();
    }

    public int currentFloorMessageStep;
    public List<string> FloorMessage;

    /// <summary>
    /// Shows the messages only while the flag for this floor ID is 0. The flag is set to 1 even
    /// when no messages exist, so each floor is checked once.
    /// </summary>
    public void ShowFloorMessage()
    {
        if (UserData.GetShowMessageFloor(FloorData.FloorID) == 0)
        {
            currentFloorMessageStep = 0;
            FloorMessage = MessageData.GetFloorMessage(FloorData.FloorID);

            if (FloorMessage != null)
            {
                Singleton<PopupController>.Instance.NoButtonPopup.InitPopup(FloorMessage[currentFloorMessageStep], TapToNoButtonMessagePopup);
            }

            UserData.SetShowMessageFloorFlag(FloorData.FloorID, 1);
        }
    }

    /// <summary>
    /// Each tap moves to the next message. With three messages, taps show entries 1 and 2, and the
    /// third tap (step 3) hides the popup. It relies on FloorMessage being set, which
    /// ShowFloorMessage does before the first popup.
    /// </summary>
    public void TapToNoButtonMessagePopup()
    {
        currentFloorMessageStep++;

        if (currentFloorMessageStep < FloorMessage.Count)
        {            
            Singleton<PopupController>.Instance.NoButtonPopup.InitPopup(FloorMessage[currentFloorMessageStep], TapToNoButtonMessagePopup);
        }
        else
        {
            Singleton<PopupController>.Instance.NoButtonPopup.HidePopup();
        }
    }

    public IEnumerator HidePreviousDoor(DoorObject doorObj)
    {
        yield return new WaitForSeconds(0.3f);
        if (doorObj.Data.Type == DoorType.PreviousFloor)
        {
            doorObj.ClosePreviousDoor();
        }             
    }

    public void CheckPrisonDoor()
    {
        // Prison doors are closed only while the room is not in Clear stage.
        if (Room.Data.DoorType == RoomDoorType.Prison && Room.Data.Stage != RoomStage.Clear)
        {
            Room.CloseDoor();
        }

        if (Room.Data.CheckExitAliveBoss())
        {
            EnemyData bossData = Room.Data.GetBoss();
            // The boss's type, cast to int, is the ID used to look up its name sprite for the boss
            // window.
            EnemyResourcesSprite sprite = Singleton<EnemyController>.Instance.GetEnemyResourcesByID((int)bossData.Type);
            Singleton<DungeonGameManager>.Instance.OpenBossRoom(sprite.NameSprite);       
        }
    }

    /// <summary>
    /// Player data is saved and the experience score shared before the floor number changes.
    /// Records only ever go up: going from floor 4 to 5 with MaxClearFloor 4 sets it to 5 and
    /// unlocks items for floor 5, but going back down changes neither record.
    /// </summary>
    public void ChangeFloor(int newFloor, bool isElevator = false)
    {
        Player.Data.SaveDataWhenChangeFloor();

        Singleton<SocialGameConnect>.Instance.ShareScore(UserData.Experience,"LEADERBOARD_ID_EXPERIENCE");

        FloorNumber = newFloor;        

        if (UserData.MaxClearFloor < FloorNumber)
        {
            UserData.MaxClearFloor = FloorNumber;
            UserData.SetNewSwordShieldFairy(UserData.MaxClearFloor);
            Singleton<HeaderController>.Instance.InitViewNewItem();
        }

        if (UserData.MaxClearFloorElevator < FloorNumber)
        {
            UserData.MaxClearFloorElevator = FloorNumber;
        }        

        // Per-floor enemy and treasure box data is reset before the new floor is built.
        UserData.ResetEnemyAndTreasureBoxWhenChangeFloor();
        
        Singleton<SocialGameConnect>.Instance.ShareScore(UserData.MaxClearFloor,"LEADERBOARD_ID_MAX_FLOOR");

        UserData.CurrentFloor = FloorNumber;
        Room.DestroyAllCharacterObjectWhenChangeRoom();
        // Characters of the old floor are destroyed first; the elevator flag chooses the player's
        // starting data inside InitNewFloor.
        InitNewFloor(isElevator);
        Player.ShowWhenFinishMoveToNewRoom();
        Player.ResetDataWhenGoToNewRoom();
        Player.RunFront();
        Singleton<HeaderController>.Instance.ViewFloor();
        Singleton<HeaderController>.Instance.ShowKey();        
    }

    /// <summary>
    /// The rebirth popup follows one second after the death overlay appears.
    /// </summary>
    public void ShowDieAnimation()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.YOU_DIE);
        DieAinmation.gameObject.SetActive(true);
        StartCoroutine(RebirthPopup());        
    }

    public void HideDieAnimation()
    {
        DieAinmation.gameObject.SetActive(false);
    }

    public IEnumerator RebirthPopup()
    {
        yield return new WaitForSeconds(1f);
        Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.RebirthMessage(UserData.Ruby), RebirthPlayer, NotUseDiamon);
    }

    /// <summary>
    /// If CheckIsRebirth fails, the diamond popup opens, and a successful purchase reopens this
    /// choice through BuyDiamonCallback. Otherwise the cost is spent, the player revived and the
    /// popup closed.
    /// </summary>
    public void RebirthPlayer()
    {        
        if (!GameDataParamater.CheckIsRebirth(UserData.Ruby))
        {
            Singleton<PopupController>.Instance.DiamonPopup.InitDiamonPopup(BuyDiamonCallback);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.RETRY);
            GameDataParamater.UserDiamonForRebirth(UserData.Ruby);
            Player.ResetPlayerDataWhenRebirth();
            Player.Rebirth();
            Singleton<PopupController>.Instance.CloseTwoButtonPopup();
        }       
    }

    /// <summary>
    /// Declining resets the player's death data and is the only path that allows BackToTitle.
    /// </summary>
    public void NotUseDiamon()
    {
        Singleton<PopupController>.Instance.CloseTwoButtonPopup();
        Player.ResetPlayerDataWhenDie();
        isCanBackToTitle = true;
    }

    /// <summary>
    /// The diamond popup closes whatever the result. Only a successful purchase adds diamonds and
    /// shows the rebirth choice again; on failure no popup is reopened.
    /// </summary>
    public void BuyDiamonCallback(BuyItemStatus isSuccess, DiamonType type)
    {
        Singleton<PopupController>.Instance.CloseDiamonPopup();
        if (isSuccess == BuyItemStatus.Success)
        {
            UserData.Diamon += GameDataParamater.GetDiamonFromDiamonType(type);
            ResetBuyDiamonPopupOfView();
        }        
    }

    public void ResetBuyDiamonPopupOfView()
    {
        Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.RebirthMessage(UserData.Ruby), RebirthPlayer, NotUseDiamon);        
    }

    /// <summary>
    /// Tries the rebirth again after 0.5 s.
    /// </summary>
    public IEnumerator WaitBeforeCheckRebirth()
    {
        yield return new WaitForSeconds(0.5f);
        RebirthPlayer();        
    }
        
    /// <summary>
    /// Does nothing until NotUseDiamon has run; per-floor enemy and treasure data is reset before
    /// the title scene loads.
    /// </summary>
    public void BackToTitle()
    {   
        if (isCanBackToTitle == false) 
            return;

        UserData.ResetEnemyAndTreasureBoxWhenChangeFloor();
        StartCoroutine(BackToTitle(0.01f));
    }

    /// <summary>
    /// Yielding the AsyncOperation suspends the coroutine until the Title scene finishes loading.
    /// </summary>
    public IEnumerator BackToTitle(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        AsyncOperation loading = Application.LoadLevelAsync("Title");
        yield return loading;        
    }

    #endregion

    #region Food Collection

    public void ShowFoodCollection()
    {
        PickupCollection.gameObject.SetActive(true);
        PickupCollection.ShowViewPickupObject();
    }

    public void HideFoodCollection()
    {
        PickupCollection.gameObject.SetActive(false);
    }

    #endregion

    #region Elevator

    public void ShowElevator()
    {        
        ElevatorWindow.gameObject.SetActive(true);
        ElevatorWindow.OpenElevator();
    }

    /// <summary>
    /// Sets CurrentFloor before the change, hides the window and the player, then calls ChangeFloor
    /// with the elevator flag so the player starts with 26.
    /// </summary>
    public void GoToNewFloorFromElevator(int floor)
    {
        UserData.CurrentFloor = floor;
        ElevatorWindow.gameObject.SetActive(false);
        ChangeRoom();
        ChangeFloor(floor, true);
    }

    #endregion

    #region Floor Notice

    /// <summary>
    /// Does nothing without a map. Otherwise every room index is either shown or hidden in the
    /// header, so markers for rooms whose treasure is gone are cleared.
    /// </summary>
    public void ShowTreasureRoom()
    {
        if (!Player.Data.IsMap)
        {
            return;
        }

        for (int i = 0; i < FloorData.Rooms.Count; i++)
        {
            if (FloorData.Rooms[i].CheckExitTreasureBox())
            {
                Singleton<HeaderController>.Instance.ShowTreasureBoxRoom(i);
            }
            else
            {
                Singleton<HeaderController>.Instance.HideTreasureBoxRoom(i);
            }
        }
    }

    #endregion

    #region Room Boss

    public void OpenBossRoom(Sprite nameSprite)
    {
        BossRoom.OpenBossRoom(nameSprite);
    }

    #endregion

    void OnGUI()
    {
    }

    #region Influence Message

    /// <summary>
    /// Each object is added at most once, but the default popup is shown on every call. It stays
    /// visible until all tracked objects have been released through HidePopupForEnableUserEvent.
    /// </summary>
    public void ShowPopupForRemoveUserEvent(GameObject obj)
    {
        if (CheckExitInUsingDefaultPopup(obj) == false)
        {
            UsingDefaultPopupList.Add(obj);
        }
        Singleton<PopupController>.Instance.ShowDefaultPopup();
    }

    /// <summary>
    /// The popup hides only once the list is empty. With A and B tracked, hiding A keeps the popup;
    /// hiding B then hides it.
    /// </summary>
    public void HidePopupForEnableUserEvent(GameObject obj)
    {
        if (CheckExitInUsingDefaultPopup(obj))
        {
            UsingDefaultPopupList.Remove(obj);
        }

        if (UsingDefaultPopupList.Count <= 0)
        {
            Singleton<PopupController>.Instance.HideDefaultPopup();
        }
    }

    /// <summary>
    /// Walks backward so RemoveAt does not skip entries. As a side effect it prunes destroyed or
    /// inactive objects, which compare equal to null through Unity's overloaded equality. It stops
    /// at the first match, so entries before the match stay unpruned. An inactive obj is removed
    /// and false is returned.
    /// </summary>
    public bool CheckExitInUsingDefaultPopup(GameObject obj)
    {
        for (int i = UsingDefaultPopupList.Count - 1; i >= 0; i--)
        {
            if (UsingDefaultPopupList[i] == null || UsingDefaultPopupList[i].activeSelf == false)
            {
                UsingDefaultPopupList.RemoveAt(i);
            }

            else if (UsingDefaultPopupList[i] == obj)
            {
                return true;
            }
        }

        return false;
    }

    public List<GameObject> UsingDefaultPopupList = new List<GameObject>();
#endregion

    #region End Game

    /// <summary>
    /// Music stops at once; the final popup opens after one second.
    /// </summary>
    public void ShowLastedPopup()
    {
        Singleton<SoundManager>.Instance.StopBGM();
        StartCoroutine(WaitBeforShowLastedPopup());
    }

    public IEnumerator WaitBeforShowLastedPopup()
    {
        yield return new WaitForSeconds(1f);
        Singleton<PopupController>.Instance.LastestPopup.InitPopup();
    }

    #endregion

    #region Tutorial

    public bool CheckIsTutorial()
    {        
        // A Tutorial value of 0 in user data means the tutorial runs on entry.
        return UserData.Tutorial == 0;
    }

    public bool CheckIsTutorialOfMonsterHouse()
    {
        // True once the step has reached ReadyShowSwordAndShirt or any later value in enum order.
        if (Tutorial < TutorialStep.ReadyShowSwordAndShirt)
        {
            return false;
        }
        return true;
    }

    #endregion
}

/// <summary>
/// Serializable, so Unity can store and show its sprite lists in the Inspector when it is used as a
/// field.
/// </summary>
[System.Serializable]
public class FoodSpriteByEnemyType
{
    public List<Sprite> FoodList;
    public List<Sprite> FoodNameList;
    public List<Sprite> FoodSilhouetteList;
}
