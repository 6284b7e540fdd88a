/*
 * Runs the dungeon's treasure boxes and the hero's bag end to end. Each test starts a game on a
 * chosen floor with a save hook, places boxes through the room's box controller, and taps them as
 * the player would. It then advances host time so the hero can walk over and the box can resolve.
 * The assertions read the save (rubies, diamonds, boxes remaining, unlocked slots), the hero's
 * data and the popups that opened. Rubies and the current floor are reset inside the save hook
 * before the test's own hook runs, so every test starts from zero rubies unless it says otherwise.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The item jobs: boxes, the bag and its slots, the present, grave, ad, review and Twitter boxes.
/// The hero enters room 0 on node 38; a test adds boxes through the box controller, as a boss does.
/// </summary>
public class ItemTests
{
    /// <summary>
    /// Goes through the manager's singleton on every read, so after a second Enter in the same test
    /// this is the new game's hero and not the previous one.
    /// </summary>
    private static PlayerObject Hero { get { return DungeonGameManager.Instance.Player; } }

    /// <summary>
    /// The caller's save action runs after the two resets, so it can override them. For example, a
    /// hook that sets Ruby = 15 leaves the game with 15 rubies, not 0. The seed is 1 unless a test
    /// passes another.
    /// </summary>
    private static void Enter(int floor, int seed = 1, System.Action save = null)
    {
        // Ruby and floor are cached in statics across starts: set them for every test.
        Game.Enter(seed: seed, save: () => { UserData.Ruby = 0; UserData.CurrentFloor = floor; save?.Invoke(); });
    }

    /// <summary>
    /// Creates the box on the node the way a boss drop does, then returns the last entry of the
    /// room's box list. This relies on a new box being appended at the end of that list.
    /// </summary>
    private static TreasureBoxObject Box(TreasureData data, int node)
    {
        RoomController room = DungeonGameManager.Instance.Room;
        room.TreasureBox.CreateTreasureBoxForBoss(data, room.GetNodeByNodeID(node));
        return room.TreasureBox.ListTreasureBox.Last();
    }

    /// <summary>Taps the live box of that kind, as the player's touch on it would.</summary>
    private static TreasureBoxObject TapBox(TreasureBoxType type)
    {
        // The tap target counts live objects from one, so the box at list index n is addressed as
        // "TreasureBoxObject#(n+1)". The first box is "#1".
        var boxes = Host.Live("TreasureBoxObject");
        int n = boxes.FindIndex(b => ((TreasureBoxObject)b).Data.BoxType == type);
        // Fails with the box type in the message when no live box of that kind exists, instead of
        // tapping a wrong one.
        Assert.True(n >= 0, "no live " + type + " box");
        // Host.Tap returns whether the tap reached the method; a false result here fails the test
        // at the tap itself.
        Assert.True(Host.Tap("TreasureBoxObject#" + (n + 1), "TapToTreasureBox"));
        return (TreasureBoxObject)boxes[n];
    }

    [Fact]
    public void OpeningABoxWalksToItPaysItsRubiesAndNeighboursStrike()
    {
        // Floor 1 with an enemy on node 30 and a seven-ruby box on node 24.
        Enter(1);
        RoomController room = DungeonGameManager.Instance.Room;
        room.EnemyList.CreateEnemyWithNode(new EnemyData(GameDataParamater.ListEnemy[0]), room.GetNodeByNodeID(30));
        Box(new TreasureData(TreasureBoxType.LargeRuby) { NumberRuby = 7 }, 24);
        // Read after the box is placed, so the expected drop of exactly one is due to opening this
        // box.
        int remain = UserData.RemainTreasureBox;

        TreasureBoxObject box = TapBox(TreasureBoxType.LargeRuby);
        // Four seconds of host time cover the walk, the opening and the enemy's turn.
        Host.Wait(4);

        // The hero stops on node 31 beside the box rather than on its node 24. That spot is next
        // to the enemy, which is why the HP check below expects a strike.
        Assert.Equal(31, Hero.Data.CurrentNode);
        Assert.True(box.Data.IsOpen);
        // Enter zeroed the rubies, so 7 is exactly the box's NumberRuby.
        Assert.Equal(7, UserData.Ruby);
        Assert.Equal(remain - 1, UserData.RemainTreasureBox);
        Assert.True(Hero.Data.CurrentHp < 100, "the enemy beside the hero did not strike");
        // Once the box sequence and the strike are over, control must be back with the player.
        Assert.True(Hero.CheckIsCanMove());
        Game.NoErrors();
    }

    [Fact]
    public void KeyMapAndRecipeBoxesGiveTheKeyTheMinimapMarksAndTheBossRecipe()
    {
        Enter(1);
        FloorData floor = DungeonGameManager.Instance.FloorData;
        // The key box goes on node 37, the map on 39, and the recipe on 31 carrying the floor's
        // own boss food.
        Box(new TreasureData(TreasureBoxType.Key), 37);
        Box(new TreasureData(TreasureBoxType.Map), 39);
        Box(new TreasureData(TreasureBoxType.Recipe) { BossFood = floor.BossFood }, 31);
        // Read after all three boxes exist and compared again at the end: none of the key, map or
        // recipe boxes counts against the remaining boxes.
        int remain = UserData.RemainTreasureBox;

        TapBox(TreasureBoxType.Key);
        Host.Wait(3);
        Assert.True(Hero.Data.IsKey);
        Assert.True(Game.One<HeaderController>().KeyImg.gameObject.activeSelf);

        TapBox(TreasureBoxType.Map);
        Host.Wait(3);
        // Minimap rows line up with the floor's rooms by index. Each row's box icon must match
        // whether that room still has a box, and at least one icon must be lit.
        var minimap = Game.One<HeaderController>().headerRoomList;
        for (int i = 0; i < minimap.Count; i++)
            Assert.Equal(floor.Rooms[i].CheckExitTreasureBox(), minimap[i].TreasureBoxImg.enabled);
        Assert.Contains(minimap, m => m.TreasureBoxImg.enabled);

        // The recipe is not owned before the tap, so the NotNull below can only come from this
        // box.
        Assert.Null(UserData.GetUserRecipe(floor.BossFood.Enemy, floor.BossFood.Food));
        TapBox(TreasureBoxType.Recipe);
        Host.Wait(3);
        Assert.NotNull(UserData.GetUserRecipe(floor.BossFood.Enemy, floor.BossFood.Food));
        Assert.True(Game.One<PopupController>().NoButtonPopup.gameObject.activeSelf);
        Assert.Equal(remain, UserData.RemainTreasureBox);
        Game.NoErrors();
    }

    [Fact]
    public void AFullBagClosesTheBoxAgainAndTheBagsItemsAreUsedOneTapAtATime()
    {
        // Ten slots are open at first, all filled: a stone, a scourer, a swing, a food, 6 stones.
        string[] bag = { "1:7", "1:11", "1:12", "0:0:0", "1:6", "1:6", "1:6", "1:6", "1:6", "1:6" };
        // The save hook fills all ten open bag slots before the floor is built.
        Enter(1, save: () => UserData.PickupObjectList = bag);
        TreasureBoxObject box = Box(new TreasureData(TreasureBoxType.Stone03), 31);
        int remain = UserData.RemainTreasureBox;
        TapBox(TreasureBoxType.Stone03);
        Host.Wait(4);
        // With no free slot, the stone box shuts again. The bag stays at ten items and the box is
        // not counted as taken.
        Assert.False(box.Data.IsOpen);
        Assert.Equal(10, Hero.Data.ListPickupObjectData.Count);
        Assert.Equal(remain, UserData.RemainTreasureBox);
        Assert.True(Hero.CheckIsCanMove());

        Host.Tap("HeaderController", "ShowFoodCollection");
        // The bag view lays out 25 slot objects, more than the ten that are filled; slots are
        // named by a two-digit index, as in "@00_FoodCollection".
        Assert.Equal(25, Host.Live("PickupCollectionObject").Count);
        PickupObjectInfoWindow info = Game.One<PopupController>().PickupInfo;
        // Stone02: x1.5 attack and x2 drop for 3 turns, through the info window's use button.
        Host.Tap("PickupCollectionObject@00_FoodCollection", "TapToCollection");
        Assert.True(info.gameObject.activeSelf);
        Host.Tap("PickupObjectInfoWindow", "UsingPickupObject");
        Assert.Equal(3, Hero.Data.Stone.X1_5UpDamageNumber);
        Assert.Equal(3, Hero.Data.Stone.X2DropFoodRatioByStone);
        // Scourer03: defence and rare rate for 5 turns, by a second tap on the slot.
        Host.Tap("PickupCollectionObject@01_FoodCollection", "TapToCollection");
        // The first tap opens the info window; a second tap on the same slot uses the item without
        // the use button.
        Host.Tap("PickupCollectionObject@01_FoodCollection", "TapToCollection");
        Assert.Equal(5, Hero.Data.Scourer.X1_5UpDefendNumber);
        Assert.Equal(5, Hero.Data.Scourer.X2DropRareFoodRatioByStone);
        // Swing: cancelled first, then used for 3 more line moves.
        int lines = DungeonGameManager.Instance.Room.Data.LineMoveNumber;
        Host.Tap("PickupCollectionObject@02_FoodCollection", "TapToCollection");
        Host.Tap("PickupObjectInfoWindow", "CancelUsing");
        Assert.False(info.gameObject.activeSelf);
        // 10 - 2 = 8: the stone and the scourer were used up, while the cancelled swing stays in
        // the bag.
        Assert.Equal(8, Hero.Data.ListPickupObjectData.Count);
        Host.Tap("PickupCollectionObject@02_FoodCollection", "TapToCollection");
        Host.Tap("PickupObjectInfoWindow", "UsingPickupObject");
        // Using the swing adds 3 to the room's line move count.
        Assert.Equal(lines + 3, DungeonGameManager.Instance.Room.Data.LineMoveNumber);
        // The food is eaten.
        float stomach = Hero.Data.StomachHP;
        Host.Tap("PickupCollectionObject@03_FoodCollection", "TapToCollection");
        Host.Tap("PickupObjectInfoWindow", "UsingPickupObject");
        Assert.True(Hero.Data.StomachHP > stomach);
        // 8 - 2 = 6: the swing and the food are gone.
        Assert.Equal(6, Hero.Data.ListPickupObjectData.Count);

        Host.Tap("PickupCollectionController", "CloseViewFood");
        // Closing the bag view removes every slot object, not just hides it.
        Assert.Empty(Host.Live("PickupCollectionObject"));
        Game.NoErrors();
    }

    /// <summary>
    /// Taps a slot and then the info window's use button. The caller checks whether that unlocked
    /// the slot, asked for diamonds or did nothing.
    /// </summary>
    private static void Unlock(int slot)
    {
        Host.Tap("PickupCollectionObject@" + slot + "_FoodCollection", "TapToCollection");
        Host.Tap("PickupObjectInfoWindow", "UsingPickupObject");
    }

    [Fact]
    public void BagSlotsUnlockInOrderForRubiesThenDiamondsMakingUpAShortfall()
    {
        Enter(1, save: () => { UserData.Ruby = 15; UserData.Diamon = 2; });
        TwoButtonMessagePopup popup = Game.One<PopupController>().TwoButtonPopup;
        Host.Tap("HeaderController", "ShowFoodCollection");
        // Tapping slot 11 before slot 10 changes nothing. UnlockPickupCollection stays at 10, the
        // index of the next slot that can be bought.
        Unlock(11);
        Assert.Equal(10, UserData.UnlockPickupCollection);
        Unlock(10);
        Assert.Equal(11, UserData.UnlockPickupCollection);
        // 15 - 5 = 10, so slot 10 cost 10 rubies.
        Assert.Equal(5, UserData.Ruby);

        // Slot 11 costs 20: too few rubies asks for diamonds; no keeps everything.
        Unlock(11);
        Assert.True(popup.gameObject.activeSelf);
        // Slot 11 costs 20 and only 5 rubies are left. The popup asks for 2 diamonds to cover the
        // 15 short.
        Assert.Equal(MessageData.UseDiamon(2), popup.Message.text);
        Host.Tap("TwoButtonMessagePopup", "TapToNoBtn");
        Assert.Equal(11, UserData.UnlockPickupCollection);
        Unlock(11);
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        Assert.Equal(12, UserData.UnlockPickupCollection);
        // Yes spends both the remaining 5 rubies and the 2 diamonds.
        Assert.Equal(0, UserData.Ruby);
        Assert.Equal(0, UserData.Diamon);

        // From slot 20 the price is in diamonds: 10 for slot 20.
        Enter(1, save: () => { UserData.UnlockPickupCollection = 20; UserData.Diamon = 12; });
        Host.Tap("HeaderController", "ShowFoodCollection");
        Unlock(20);
        Assert.Equal(21, UserData.UnlockPickupCollection);
        // 12 - 10 = 2 diamonds left after slot 20.
        Assert.Equal(2, UserData.Diamon);
        Game.NoErrors();
    }

    [Fact]
    public void ThePresentOnFloorTwoGivesFiftyRubiesForTheRightCodeOnly()
    {
        Enter(2);
        PresentWindow window = Game.One<PopupController>().Present;
        // Floor 2's first room holds the present. The box is kept so the end of the test can check
        // that it opened.
        TreasureBoxObject box = TapBox(TreasureBoxType.Present);
        Host.Wait(3);
        Assert.True(window.gameObject.activeSelf);
        // Declining closes the window without paying and leaves the box shut.
        Host.Tap("PresentWindow", "TapToNoBtn");
        Host.Wait(1);
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal(0, UserData.Ruby);

        TapBox(TreasureBoxType.Present);
        Host.Wait(3);
        // A single tap on the last digit makes a wrong code. The game rejects it with the second
        // present message and keeps the window open.
        Host.Tap("PresentNumberObject@PresentWindow.ListNumber[3]", "ChangeViewNumber");
        Host.Tap("PresentWindow", "TapToYesBtn");
        Assert.Equal(MessageData.PresentMessage[1], window.Message.text);
        Assert.True(window.gameObject.activeSelf);
        Assert.Equal(0, UserData.Ruby);

        // The code is 1138; a digit taken past 9 wraps to 0 (the last one is at 1 already).
        int[] taps = { 1, 1, 3, 17 };
        for (int i = 0; i < 4; i++)
            for (int k = 0; k < taps[i]; k++)
                Host.Tap("PresentNumberObject@PresentWindow.ListNumber[" + i + "]", "ChangeViewNumber");
        Host.Tap("PresentWindow", "TapToYesBtn");
        Host.Wait(3);
        Assert.False(window.gameObject.activeSelf);
        Assert.True(box.Data.IsOpen);
        Assert.Equal(50, UserData.Ruby);
        // PresentRuby = 1 records that the present was claimed. The floor-layout test below shows
        // that floor 2 then builds without it.
        Assert.Equal(1, UserData.PresentRuby);
        Assert.True(Hero.CheckIsCanMove());
        Game.NoErrors();
    }

    /// <summary>
    /// Builds a fresh FloorData outside the running game, so it reflects the current UserData
    /// flags. It keeps only the Twitter, review and present boxes of room 0 in list order, joined
    /// by commas; the result is "" when there are none.
    /// </summary>
    private static string RoomZeroBoxes(int floorId)
    {
        FloorData floor = new FloorData();
        floor.CreateFloorData(floorId);
        return string.Join(",", floor.Rooms[0].ListTreasureBox.Select(b => b.BoxType)
            .Where(t => t == TreasureBoxType.PostTwitter || t == TreasureBoxType.Review || t == TreasureBoxType.Present));
    }

    [Fact]
    public void TwitterAndReviewBoxesStandOnFloorsFourSevenAndThePresentOnFloorTwoOnce()
    {
        Enter(1);
        Assert.Equal("PostTwitter,Review", RoomZeroBoxes(4));
        Assert.Equal("", RoomZeroBoxes(5));
        Assert.Equal("Present", RoomZeroBoxes(2));
        // Once a review is recorded and the present claimed, floor 7 keeps only its Twitter box
        // and floor 2 loses its present.
        UserData.IsReview = 1;
        UserData.PresentRuby = 1;
        Assert.Equal("PostTwitter", RoomZeroBoxes(7));
        Assert.Equal("", RoomZeroBoxes(2));
        Game.NoErrors();
    }

    [Fact]
    public void TheGraveOnTheFloorOfDeathGivesBackTheRubiesKeptAtDeath()
    {
        // The save says 40 rubies were lost at death on floor 1, the floor being entered.
        Enter(1, save: () => { UserData.DeathRubyFloor = 1; UserData.DeathRubyNumber = 40; });
        FloorData floor = DungeonGameManager.Instance.FloorData;
        // Single requires exactly one grave across all rooms. Building the floor also clears both
        // death fields to 0, so the grave cannot come back on a later build.
        TreasureData grave = floor.Rooms.SelectMany(r => r.ListTreasureBox).Single(b => b.BoxType == TreasureBoxType.DieRuby);
        Assert.Equal(40, grave.NumberRuby);
        Assert.Equal(0, UserData.DeathRubyFloor);
        Assert.Equal(0, UserData.DeathRubyNumber);
        // The grave may land in another room; if so, a copy is placed on node 31 of room 0, where
        // the hero is, so TapBox can reach it.
        if (!floor.Rooms[0].ListTreasureBox.Contains(grave))
            Box(grave, 31);

        TreasureBoxObject box = TapBox(TreasureBoxType.DieRuby);
        Host.Wait(4);
        Assert.Equal(40, UserData.Ruby);
        // An opened grave is hidden rather than left standing as an open box.
        Assert.False(box.gameObject.activeSelf);
        Assert.True(Hero.CheckIsCanMove());
        Game.NoErrors();
    }

    [Fact]
    public void TheAdBoxAsksPlaysTheVideoStandInAndGivesItsRewardOnce()
    {
        Enter(1);
        TreasureBoxObject box = Box(new TreasureData(TreasureBoxType.Ads) { Ads = AdsType.Diamon1 }, 24);
        TwoButtonMessagePopup popup = Game.One<PopupController>().TwoButtonPopup;
        TapBox(TreasureBoxType.Ads);
        Host.Wait(3);
        // The hero walks up beside the box (node 31) before the prompt appears.
        Assert.Equal(31, Hero.Data.CurrentNode);
        Assert.Equal(GameDataParamater.GetAdsMessageByType(AdsType.Diamon1), popup.Message.text);
        Host.Tap("TwoButtonMessagePopup", "TapToNoBtn");
        Assert.False(popup.gameObject.activeSelf);
        // Declining leaves the box closed, so it can be tapped again.
        Assert.False(box.Data.IsOpen);

        TapBox(TreasureBoxType.Ads);
        Host.Wait(1);
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        Host.Wait(1);
        Assert.True(box.Data.IsOpen);
        Assert.Equal(1, UserData.Diamon);
        // A third tap on the opened box brings up no popup and no second diamond.
        TapBox(TreasureBoxType.Ads);
        Host.Wait(1);
        Assert.False(popup.gameObject.activeSelf);
        Assert.Equal(1, UserData.Diamon);
        Assert.True(Hero.CheckIsCanMove());
        Game.NoErrors();
    }

    [Fact]
    public void TheReviewBoxOpensTheStoreAndIsGoneOnceReviewed()
    {
        Enter(4);
        TwoButtonMessagePopup popup = Game.One<PopupController>().TwoButtonPopup;
        TreasureBoxObject box = TapBox(TreasureBoxType.Review);
        Host.Wait(3);
        Assert.Equal(MessageData.GetReviewWindowMessage(), popup.Message.text);
        var log = new System.Collections.Generic.List<string>();
        // Debug output goes to the list only for the duration of the yes tap. The finally block
        // puts the old writer back even if the tap throws.
        var output = Debug.Output;
        Debug.Output = log.Add;
        try { Host.Tap("TwoButtonMessagePopup", "TapToYesBtn"); }
        finally { Debug.Output = output; }
        // Opening the store is checked through its logged OpenURL line.
        Assert.Contains("OpenURL " + GameDataParamater.ANDROID_STORE_URL, log);
        Assert.Equal(1, UserData.IsReview);
        Assert.False(box.gameObject.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void TheTwitterBoxSignsInPostsAndOpensAFailedPostShowsTheError()
    {
        Enter(4);
        NoButtonMessagePopup error = Game.One<PopupController>().NoButtonPopup;
        // A null user name starts the test signed out, and the fail flag makes the next post fail.
        TwitterCombo.UserName = null;
        TwitterCombo.FailPostsForTests = true;
        try
        {
            TreasureBoxObject box = TapBox(TreasureBoxType.PostTwitter);
            Host.Wait(3);
            Assert.Equal(MessageData.GetPostTwitterWindowMessage(), Game.One<PopupController>().TwoButtonPopup.Message.text);
            Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
            // Yes signs in first and then records a post whose sent flag is false.
            Assert.True(TwitterCombo.isLoggedIn());
            Assert.False(TwitterCombo.Posts.Last().sent);
            Assert.Equal(MessageData.TWITTER_ERROR, error.Message.text);
            Host.Wait(1.1f);
            Host.Tap("NoButtonMessagePopup", "TapToPopup");
            Host.Wait(1);
            Assert.False(error.gameObject.activeSelf);
            Assert.False(box.Data.IsOpen);
            Assert.True(Hero.CheckIsCanMove());

            TwitterCombo.FailPostsForTests = false;
            // The name is cleared again, so the second attempt also starts signed out.
            TwitterCombo.UserName = null;
            TapBox(TreasureBoxType.PostTwitter);
            Host.Wait(1);
            Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
            Host.Wait(3);
            // The successful post is the floor 4 message, with a null second field and sent set to
            // true.
            Assert.Equal((MessageData.GetPostTwitterMessage(4), (string)null, true), TwitterCombo.Posts.Last());
            Assert.True(box.Data.IsOpen);
            Assert.True(box.Data.NumberRuby > 0);
            // Rubies started at 0, so the total equals the box's payout.
            Assert.Equal(box.Data.NumberRuby, UserData.Ruby);
            Assert.True(Hero.CheckIsCanMove());
        }
        finally { TwitterCombo.FailPostsForTests = false; }
        Game.NoErrors();
    }
}
