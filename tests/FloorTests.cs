/*
 * Drives whole-floor behaviour through the host: doors, prison and key rooms, the boss room, the
 * next floor, elevator trips and exits, the tutorial, the last floor, saving and resuming, and how
 * crowded rooms and floors are filled. Enter starts a save with seed 1 and waits until the hero's
 * entry walk has finished. Until polls the host in small waits and then asserts. Goto rebuilds any
 * room directly with the hero on a chosen node. Door, Tap and TapEnemy find live objects and
 * address them to the host as "Type#n". At and Next wait for each tutorial step to accept input
 * before tapping. Relaunches are imitated with Game.ClearMemory plus Host.Start on the same data
 * folder, so the values can only come back from the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// The floor jobs: doors and rooms, the next floor, the elevator, leaving the dungeon, the
/// tutorial, the last floor, saving and loading.
/// </summary>
public class FloorTests
{
    /// <summary>
    /// Looked up again on every read, so after a relaunch it finds the new scene's manager instead
    /// of keeping a destroyed one.
    /// </summary>
    private static DungeonGameManager Gm { get { return Game.One<DungeonGameManager>(); } }

    /// <summary>As a new process: UserData's cached figures forgotten, the sign-in service fresh.</summary>
    private static void Enter(Action save, bool tutorialDone = true)
    {
        Game.Enter(tutorialDone, save);
        // Game.Enter returns while the hero may still be walking into the first room, and a tap
        // during that walk could be ignored.
        Until(() => Gm.Player.MoveStage == MovePlayerStage.None);
    }

    private static void Until(Func<bool> done)
    {
        // Polls up to 100 times, 0.1 apart, stopping as soon as the condition holds. The final
        // assert re-checks it, so a timeout fails the test instead of passing silently.
        for (int i = 0; i < 100 && !done(); i++) Host.Wait(0.1f);
        Assert.True(done());
    }

    /// <summary>Puts the hero in that room on that node, the room built as MoveToNewRoomFinish builds it.</summary>
    private static void Goto(int room, int node, bool clear = false)
    {
        DungeonGameManager gm = Gm;
        // With clear set, enemies are removed and the room is marked cleared before it is built,
        // so doors that wait for a cleared room are open.
        if (clear) { gm.FloorData.Rooms[room].ListEnemy.Clear(); gm.FloorData.Rooms[room].ClearRoom(); }
        // The current room's objects are destroyed first; otherwise they would stay alongside the
        // new room's objects.
        gm.Room.DestroyAllCharacterObjectWhenChangeRoom();
        // Room and node are set before InitRoomInfo and GetCurrentPos, so both use the new room
        // and the new node.
        DungeonGameManager.CurrentRoom = room;
        gm.Player.Data.CurrentNode = node;
        gm.InitRoomInfo();
        gm.Player.transform.localPosition = gm.Player.Data.GetCurrentPos();
        // Called last, so prison doors are decided from the enemies the rebuilt room actually
        // holds.
        gm.CheckPrisonDoor();
    }

    private static DoorObject Door(Func<DoorData, bool> which)
    {
        // First throws InvalidOperationException when no live door matches, which fails the test
        // at the lookup.
        return Host.Live("DoorObject").Cast<DoorObject>().First(d => which(d.Data));
    }

    private static bool Tap<T>(T script, string method) where T : MonoBehaviour
    {
        // A script missing from Host.Live gives IndexOf -1 and the name "Type#0".
        return Host.Tap(typeof(T).Name + "#" + (Host.Live(typeof(T).Name).IndexOf(script) + 1), method);
    }

    private static bool TapEnemy(int node)
    {
        return Tap(Host.Live("EnemyObject").Cast<EnemyObject>().First(e => e.CurrentNode.RoomNodeData.NodeID == node), "TapToEnemy");
    }

    [Fact]
    public void ADoorLeadsToTheNextRoomWhichTheMinimapReveals()
    {
        Enter(null);
        DoorObject door = Door(d => d.Type == DoorType.None);
        // With seed 1 the start room is always the same. A door that is not on the left is taken
        // to lead to room 4, entered at node 38; a left door leads to room 1 at node 26.
        int next = door.Data.Pos == DoorPos.Left ? 1 : 4;
        int entry = door.Data.Pos == DoorPos.Left ? 26 : 38;
        HeaderRoomObject mapRoom = Game.One<HeaderController>().headerRoomList[next];
        // The minimap room for the next room is hidden until the hero enters it.
        Assert.False(mapRoom.RoomObj.activeSelf);

        Assert.True(Tap(door, "TapToDoor"));
        Host.Wait(2.5f);

        Assert.Equal(next, DungeonGameManager.CurrentRoom);
        Assert.Equal(entry, Gm.Player.Data.CurrentNode);
        // Walking through a door costs stomach.
        Assert.True(Gm.Player.Data.StomachHP < 100);
        Assert.True(mapRoom.RoomObj.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void PrisonAndKeyDoorsWaitForTheirCondition()
    {
        Enter(null);
        // Room 15 is the boss room, so it is excluded. The prison room is built without clearing,
        // so its enemies stay, and tapping its door leaves the room and the node unchanged.
        int prison = Gm.FloorData.Rooms.FindIndex(r => r.RoomID != 15 && r.DoorType == RoomDoorType.Prison && r.ListEnemy.Count > 0);
        Goto(prison, 24);
        Assert.True(Tap(Door(d => true), "TapToDoor"));
        Host.Wait(2);
        Assert.Equal(prison, DungeonGameManager.CurrentRoom);
        Assert.Equal(24, Gm.Player.Data.CurrentNode);

        int keyRoom = Gm.FloorData.Rooms.FindIndex(r => r.DoorList.Any(d => d.Type == DoorType.Key));
        // The key room is cleared, so only the missing key holds its door. Without the key, the
        // tap neither opens the door nor moves the hero.
        Goto(keyRoom, 24, true);
        DoorObject keyDoor = Door(d => d.Type == DoorType.Key);
        Assert.True(Tap(keyDoor, "TapToDoor"));
        Host.Wait(1);
        Assert.Equal(24, Gm.Player.Data.CurrentNode);
        Assert.False(keyDoor.Data.IsOpen);

        // With the key, the first tap only opens the door. The second tap walks through it into
        // boss room 15.
        Gm.Player.Data.SetKey(true);
        Assert.True(Tap(keyDoor, "TapToDoor"));
        Host.Wait(1);
        Assert.True(keyDoor.Data.IsOpen);
        Assert.Equal(keyRoom, DungeonGameManager.CurrentRoom);
        Assert.True(Tap(keyDoor, "TapToDoor"));
        Host.Wait(2);
        Assert.Equal(15, DungeonGameManager.CurrentRoom);
        Game.NoErrors();
    }

    [Fact]
    public void TheBossRoomShowsItsBannerAndMusicAndKeepsItsDoorShut()
    {
        Enter(() => UserData.CurrentFloor = 3);
        int keyRoom = Gm.FloorData.Rooms.FindIndex(r => r.DoorList.Any(d => d.Type == DoorType.Key));
        Goto(keyRoom, 24, true);
        Gm.Player.Data.SetKey(true);
        // Two taps: the first opens the key door and the second goes through it.
        for (int i = 0; i < 2; i++)
        {
            Tap(Door(d => d.Type == DoorType.Key), "TapToDoor");
            Host.Wait(1.1f);
        }

        Assert.Equal(15, DungeonGameManager.CurrentRoom);
        Assert.True(Gm.BossRoom.gameObject.activeSelf);
        Assert.Contains(Engine.FindAll<AudioSource>(), a => a.isPlaying && a.clip != null && a.clip.name == SoundName.BOSS_BGM);
        // Exactly one boss must be live, and it stands on 24.
        Assert.Equal(24, Host.Live("EnemyObject").Cast<EnemyObject>().Single(e => e.Data.CheckIsBoss()).CurrentNode.RoomNodeData.NodeID);
        DoorObject bossDoor = Door(d => d.Type == DoorType.Boss);
        // The boss door's stage is None while the boss lives, and tapping it keeps the hero in
        // room 15.
        Assert.Equal(DoorStage.None, bossDoor.Data.Stage);
        Tap(bossDoor, "TapToDoor");
        Host.Wait(2);
        Assert.Equal(15, DungeonGameManager.CurrentRoom);
        Game.NoErrors();
    }

    [Fact]
    public void TheBossDoorChangesTheFloorSavesReportsAndFlagsNewItems()
    {
        // Goto with clear empties boss room 15, so its door takes the hero down from floor 9.
        Enter(() => { UserData.CurrentFloor = 9; UserData.MaxClearFloor = 9; });
        Goto(15, 10, true);
        Assert.True(Tap(Door(d => d.Type == DoorType.Boss), "TapToDoor"));
        Host.Wait(0.5f);
        ChangeFloorPopup popup = Game.One<ChangeFloorPopup>();
        // The change-floor popup shows the floor being entered, 10.
        Assert.Equal("10", popup.EndFloor.text);
        Host.Wait(3);

        Assert.False(popup.gameObject.activeSelf);
        Assert.Equal(10, DungeonGameManager.FloorNumber);
        Assert.Equal(38, Gm.Player.Data.CurrentNode);
        Assert.Equal(10, UserData.CurrentFloor);
        Assert.Equal(10, UserData.MaxClearFloor);
        // Entering the floor saves the hero's current stomach into the save.
        Assert.Equal(Gm.Player.Data.StomachHP, UserData.SaveStomachHp);
        Assert.Equal(10, Social.Scores["LEADERBOARD_ID_MAX_FLOOR"]);
        // Reaching floor 10 sets the new-sword, new-shield and new-fairy flags to 1, and the
        // header shows the sword badge.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { UserData.IsNewSword, UserData.IsNewShield, UserData.IsNewFairy });
        Assert.True(Game.One<HeaderController>().NewSword.activeSelf);
        Game.NoErrors();
    }

    private static void OpenElevator()
    {
        // Room 0 is cleared and the hero stands on 38 before the elevator door is tapped, which
        // opens the elevator window.
        Goto(0, 38, true);
        Assert.True(Tap(Door(d => d.Type == DoorType.Elevator), "TapToDoor"));
        Host.Wait(2);
    }

    private static bool TapStop(int stop)
    {
        // Stop numbers are padded to three digits: stop 4 is "ElevatorObject@004_elevator".
        return Host.Tap("ElevatorObject@" + stop.ToString("000") + "_elevator", "GoToFloor");
    }

    [Fact]
    public void TheElevatorListsItsStopsChargesForDeeperOnesAndLetsTheHeroOut()
    {
        Enter(() => { UserData.CurrentFloor = 4; UserData.MaxClearFloorElevator = 10; UserData.Ruby = 100; });
        OpenElevator();
        ElevatorWindowController window = Game.One<ElevatorWindowController>();
        Assert.Equal(20, Host.Live("ElevatorObject").Count);
        // Of these stops only 4 is accepted. The taps on 2 and 5 return false.
        Assert.False(TapStop(2));
        Assert.False(TapStop(5));

        Assert.True(TapStop(4));
        // Stop 4 costs 20 rubies. Confirming closes the window, lands on floor 10 and takes 100
        // down to 80.
        Assert.Equal("20", Game.One<TwoButtonMessagePopup>().ConfirmNumberText.text);
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        Assert.False(window.gameObject.activeSelf);
        Host.Wait(1);
        Assert.Equal(10, DungeonGameManager.FloorNumber);
        Assert.Equal(80, UserData.Ruby);
        // Tapping the arrival popup closes it and puts the hero on node 26.
        Assert.True(Host.Tap("ChangeFloorByElevatorPopup", "TapToScreen"));
        Host.Wait(1);
        Assert.False(Game.One<PopupController>().ElevatorPopup.gameObject.activeSelf);
        Assert.Equal(26, Gm.Player.Data.CurrentNode);
        Game.NoErrors();
    }

    [Fact]
    public void ShortOfRubiesTheElevatorOffersDiamondsAndTheShop()
    {
        Enter(() => { UserData.CurrentFloor = 4; UserData.MaxClearFloorElevator = 10; UserData.Ruby = 5; });
        OpenElevator();
        // 5 rubies are fewer than the 20 needed, so the popup asks for 2 diamonds instead, and Yes
        // opens the diamond shop.
        TapStop(4);
        Assert.Equal(MessageData.UseDiamon(2), Game.One<TwoButtonMessagePopup>().Message.text);
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        Assert.True(Game.One<PopupController>().DiamonPopup.gameObject.activeSelf);

        // Makes the purchase succeed. It is reset in finally so a failed assert cannot leave later
        // tests paying.
        IAP.AnswerPaidForTests = true;
        try { Host.Tap("BuyDiamonPopup", "BuyProduct", "0"); Host.Wait(0.5f); }
        finally { IAP.AnswerPaidForTests = false; }
        // Buying product "0" gives 10 diamonds. Confirming the trip then costs 2 (10 to 8) and
        // leaves the rubies at 0.
        Assert.Equal(10, UserData.Diamon);
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        Host.Wait(1);
        Assert.Equal(10, DungeonGameManager.FloorNumber);
        Assert.Equal(0, UserData.Ruby);
        Assert.Equal(8, UserData.Diamon);
        Game.NoErrors();
    }

    [Fact]
    public void LeavingByTheElevatorPaysNewBlocksResetsTheRunAndGoesToTheTitle()
    {
        Enter(() => { UserData.CurrentFloor = 10; UserData.MaxClearFloorElevator = 10; UserData.Ruby = 5; UserData.SaveExperience(40); UserData.SaveHp = 50; });
        OpenElevator();
        // Taken before leaving, so the same stop can be asked afterwards what an exit at floor 10
        // pays.
        ElevatorObject stop = Game.One<ElevatorObject>();
        TapStop(1);
        // Leaving from floor 10 shows a payment of 60, and the rubies go from 5 to 65.
        Assert.Equal("60", Game.One<TwoButtonMessagePopup>().ConfirmNumberText.text);
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        Host.Wait(1);

        Assert.Equal(65, UserData.Ruby);
        // The exit records floor 10 as paid, then resets the run: floor 1, full HP, no experience
        // and an empty bag.
        Assert.Equal(10, UserData.ExitFloorRuby);
        Assert.Equal(10, UserData.MaxExitFloor);
        Assert.Equal(1, UserData.CurrentFloor);
        Assert.Equal(100, UserData.SaveHp);
        Assert.Equal(0, UserData.Experience);
        Assert.Empty(UserData.PickupObjectList);
        // Floor 10 has been paid for, so exiting there again would pay nothing.
        Assert.Equal(0, stop.GetReceiveRubyByExit(10));
        Assert.True(Host.Tap("ChangeFloorByElevatorPopup", "TapToScreen"));
        Host.Wait(2);
        Assert.Equal("Title", Engine.SceneName);
        Game.NoErrors();
    }

    /// <summary>Waits, as a player would, for that tutorial step with the hero idle and input free.</summary>
    private static void At(TutorialStep step)
    {
        // Gives the last action time to start, so an idle state from before it is not taken as the
        // step being reached.
        Host.Wait(0.5f);
        Until(() => Gm.Tutorial == step && Gm.Player.MoveStage == MovePlayerStage.None && Gm.UsingDefaultPopupList.Count == 0);
    }

    /// <summary>Taps the message of each of those steps once it may be tapped.</summary>
    private static void Next(params TutorialStep[] steps)
    {
        TutorialWindow window = Game.One<PopupController>().Tutorial;
        foreach (TutorialStep step in steps)
        {
            At(step);
            // The message can be tapped only once the window allows it and both its message and
            // its tap area are shown.
            Until(() => window.IsCanNextStep && window.MessageGroup.activeSelf && window.ClickDetectObj.activeSelf);
            Assert.True(Host.Tap("TutorialWindow", "TapToNextStep"));
        }
    }

    [Fact]
    public void TheTutorialRunsItsThirtyNineStepsAndRefusesOtherActions()
    {
        Enter(null, false);
        Next(TutorialStep.One, TutorialStep.Two, TutorialStep.Three, TutorialStep.Four, TutorialStep.Five, TutorialStep.Six, TutorialStep.Seven, TutorialStep.Eight);
        At(TutorialStep.Nine);
        // Step Nine waits for the enemy on 24 to be tapped. Tapping the message is refused.
        Assert.False(Host.Tap("TutorialWindow", "TapToNextStep"));
        Assert.True(TapEnemy(24));
        Next(TutorialStep.Ten);
        At(TutorialStep.Elevent);
        TapEnemy(24);
        Next(TutorialStep.Twelve, TutorialStep.Thirteen);
        At(TutorialStep.Fourteen);
        Host.Drag(24, 17);
        Host.Wait(1);
        // This drag is not the one the step asks for and leaves the hero on 31. The next drag,
        // 24-17-16, is the step's own.
        Assert.Equal(31, Gm.Player.Data.CurrentNode);
        Host.Drag(24, 17, 16);
        Next(TutorialStep.Fiveteen, TutorialStep.Sixteen, TutorialStep.Seventeen);
        At(TutorialStep.Eighteen);
        TapEnemy(17);
        Next(TutorialStep.Nineteen);
        At(TutorialStep.Twenty);
        Host.Tap("FoodObject", "TapToFood");
        Next(TutorialStep.TwentyOne);
        At(TutorialStep.TwentyTwo);
        Host.Tap("HeaderController", "ShowFoodCollection");
        At(TutorialStep.TwentyThree);
        Host.Tap("PickupCollectionObject", "TapToCollection");
        Host.Wait(0.5f);
        Host.Tap("PickupObjectInfoWindow", "UsingPickupObject");
        At(TutorialStep.TwentyFour);
        Host.Tap("HeaderController", "ShowFoodCollection");
        Next(TutorialStep.TwentyFive, TutorialStep.TwentySix);
        At(TutorialStep.TwentySeven);
        Host.Tap("PlayerObject", "TapToPlayer");
        At(TutorialStep.TwentyEight);
        // At step TwentyEight only the top door is allowed. Any other door leaves both the step
        // and room 0 unchanged, without errors.
        Tap(Door(d => d.Pos != DoorPos.Top), "TapToDoor");
        Host.Wait(2);
        Assert.Equal(TutorialStep.TwentyEight, Gm.Tutorial);
        Assert.Equal(0, DungeonGameManager.CurrentRoom);
        Game.NoErrors();
        Tap(Door(d => d.Pos == DoorPos.Top), "TapToDoor");
        Next(TutorialStep.TwentyNine);
        // The top door leads to room 4.
        Assert.Equal(4, DungeonGameManager.CurrentRoom);
        TapEnemy(37);
        Next(TutorialStep.Thirty);
        At(TutorialStep.ThirtyOne);
        Host.Drag(31, 24, 17, 10, 9, 16, 23, 30, 29);
        Next(TutorialStep.ThirtyTwo, TutorialStep.ThirtyThree);
        At(TutorialStep.ThirtyFour);
        Host.Tap("TreasureBoxObject", "TapToTreasureBox");
        Next(TutorialStep.ThirtyFive, TutorialStep.ThirtySix, TutorialStep.ThirtySeven, TutorialStep.ThirtyEight, TutorialStep.ThirtyNine);

        // Finishing saves the tutorial as done, returns the step to None and records the recipe
        // for slime with rare food.
        Assert.Equal(1, UserData.Tutorial);
        Assert.Equal(TutorialStep.None, Gm.Tutorial);
        Assert.Contains(UserData.ReceipeData, r => r.Enemy == EnemyType.Slime && r.Food == FoodType.Rare);
        Assert.False(Game.One<PopupController>().Tutorial.gameObject.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void EatingTheLastBossFoodEndsTheGameAndTheTitlePlaysTheEnding()
    {
        // Floor 60 is the last floor. Keeping only the boss, with 1 HP, lets one tap on 24 end the
        // fight, and its food drops.
        Enter(() => UserData.CurrentFloor = 60);
        RoomData bossRoom = Gm.FloorData.Rooms[15];
        bossRoom.ListEnemy.RemoveAll(e => !e.CheckIsBoss());
        bossRoom.GetBoss().EnemyHP = 1;
        Goto(15, 38);
        Assert.True(TapEnemy(24));
        Host.Wait(3);
        Assert.True(Host.Tap("FoodObject", "TapToFood"));
        Host.Wait(1.2f);
        // Eating that food opens the last-floor popup. Its first ChangeStep leaves the hero on 24
        // and makes the popup tappable.
        TheLastestFloorPopup popup = Game.One<PopupController>().LastestPopup;
        Assert.True(popup.gameObject.activeSelf);
        Host.Tap("TheLastestFloorPopup", "ChangeStep");
        Host.Wait(0.5f);
        Assert.Equal(24, Gm.Player.Data.CurrentNode);
        Assert.True(popup.IsCanTap);

        // The second ChangeStep goes to the title, resets the floor to 1 and shows the ending
        // there.
        Assert.True(Host.Tap("TheLastestFloorPopup", "ChangeStep"));
        Host.Wait(3);
        Assert.Equal("Title", Engine.SceneName);
        Assert.Equal(1, UserData.CurrentFloor);
        Assert.True(Game.One<PopupController>().EndingWindow.gameObject.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void TheTurnsEndSavesTheRunAndANewStartResumesIt()
    {
        Enter(() => UserData.CurrentFloor = 2);
        // Adds one food to the bag and sets a kill count and experience, so the resume can be
        // checked against all three.
        Gm.Player.Data.AddPickupObject(new PickupObjectData(GameDataParamater.ListFoodData[0][0]));
        UserData.KilledEnemy[3] = 2;
        UserData.Experience = 120;
        Goto(0, 38, true);
        // Taking a step ends the turn, which saves the run, and the stomach is now below 100.
        Assert.True(Host.Tap("RoomNodeObject@31_node", "SelectNode"));
        Host.Wait(1);
        float stomach = Gm.Player.Data.StomachHP;
        Assert.True(stomach < 100);

        Game.ClearMemory();
        // Same data folder and a cleared memory, so the floor, stomach, bag, kills and experience
        // can only come back from the save.
        Host.Start(Application.persistentDataPath);
        Host.Tap("Title", "GoToGamePlay");
        Host.Wait(3);
        Assert.Equal(2, DungeonGameManager.FloorNumber);
        Assert.Equal(stomach, Gm.Player.Data.StomachHP);
        Assert.Single(Gm.Player.Data.ListPickupObjectData);
        Assert.Equal(2, UserData.KilledEnemy[3]);
        Assert.Equal(120, UserData.Experience);
        Game.NoErrors();
    }

    [Fact]
    public void ARoomFullerThanItsCellsLeavesTheRestOutAndIsRebuiltTheSameOnReturn()
    {
        Enter(null);
        RoomData room = Gm.FloorData.Rooms[1];
        room.ListTrap.Clear();
        room.ListObstalce.Clear();
        room.ListTreasureBox.Clear();
        // 10 obstacles, 24 fire traps and 30 needle traps are more than room 1 has cells for.
        for (int i = 0; i < 10; i++) room.AddObstalce(new ObstacleData());   // 8 cells take obstacles
        for (int i = 0; i < 24; i++) room.AddTrap(TrapType.Fire);            // more than the walls
        for (int i = 0; i < 30; i++) room.AddTrap(TrapType.Needle);          // more than the inner cells
        // Lists, per node, the types of the characters standing there, so two builds of the room
        // can be compared as strings.
        Func<string> layout = () => string.Join(",", Gm.Room.ListNode.Select(n => string.Join("+", n.RoomNodeData.CharacterData.Select(c => c.Type))));
        // Runs on a task with a 10000 ms limit, so placement that keeps searching for a free cell
        // fails with this message instead of hanging.
        Assert.True(Task.Run(() => Goto(1, 24, true)).Wait(10000), "the traps found no cell and rolled on");
        Assert.Equal(8, Host.Live("ObstacleObject").Count);
        // TrapNodeID keeps one entry per trap, 54 = 24 + 30. Traps left out hold -1, and only the
        // others get trap objects.
        Assert.Equal(54, room.TrapNodeID.Count);
        Assert.Equal(room.TrapNodeID.Count(id => id != -1), Gm.Room.Trap.ListTrapObject.Count);
        string first = layout();
        // Rebuilding without clearing must put every character back on the same node.
        Goto(1, 24);
        Assert.Equal(first, layout());

        // An opened grave box is left out, and the box after it keeps its own cell.
        room = Gm.FloorData.Rooms[2];
        room.ListTreasureBox = new List<TreasureData> { new TreasureData(TreasureBoxType.DieRuby) { IsOpen = true }, new TreasureData(TreasureBoxType.SmallRuby) };
        Goto(2, 24, true);
        // Index 1 is the second box's cell. The rebuild must keep it even though the opened box
        // before it is left out.
        int box = room.TreasureNodeID[1];
        Goto(2, 24);
        Assert.Equal(box, Host.Live("TreasureBoxObject").Cast<TreasureBoxObject>().Single().CurrentNode.RoomNodeData.NodeID);
        Game.NoErrors();
    }

    [Fact]
    public void AFloorKeepsTheMonsterHouseAndFullRoomsFreeAndAnEmptiedFloorStaysEmptyOnANewStart()
    {
        // Floor 60 with both remaining counters at -1, meaning an emptied floor. The loop checks
        // the first start and then a relaunch from the same save.
        Enter(() => { UserData.CurrentFloor = 60; UserData.RemainEnemyInFloor = -1; UserData.RemainTreasureBox = -1; });
        for (int start = 0; start < 2; start++)
        {
            FloorData floor = Gm.FloorData;
            Assert.Equal(0, floor.EnemyNumber);
            Assert.Equal(-1, UserData.RemainEnemyInFloor);
            Assert.Equal(-1, UserData.RemainTreasureBox);
            RoomData house = floor.Rooms[floor.MonsterHouseRoomIndex];   // only its own traps, no obstacle
            Assert.True(house.GetNumberTrapByType(TrapType.Fire) <= 2 && house.GetNumberTrapByType(TrapType.Arrow) <= 2 && house.GetNumberTrapByType(TrapType.Needle) <= 5);
            Assert.Empty(house.ListObstalce);
            // Take(15) covers rooms 0 to 14, so boss room 15 is not held to these limits.
            Assert.All(floor.Rooms.Take(15), r => Assert.True(r.ListObstalce.Count <= 6 && r.GetNumberTrapByType(TrapType.Needle) <= FloorData.MAX_NEEDLE_TRAP_IN_ROOM + 1));
            Game.ClearMemory();
            Host.Start(Application.persistentDataPath);
            Host.Tap("Title", "GoToGamePlay");
            Host.Wait(3);
        }
        Game.NoErrors();
    }
}
