/*
 * Plays the dungeon through the host like a player: each test starts a save with Game.Enter (a
 * seed, plus an optional delegate that writes the save before the host starts), then taps, drags
 * and waits through Host. It reads the results from the DungeonGameManager singleton, the hero's
 * PlayerData and UserData. The helpers find live enemies by the node they stand on and count food
 * objects that are active in the scene. Every test ends with Game.NoErrors, so a script that
 * throws fails it even when the state checks pass.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The dungeon's jobs, run from the title as the host runs them; the seed fixes each floor's layout.
/// </summary>
public class DungeonTests
{
    private static DungeonGameManager Manager => Singleton<DungeonGameManager>.Instance;
    private static PlayerData Hero => Manager.Player.Data;
    /// <summary>
    /// Game.One returns the first PopupController that is active in the hierarchy.
    /// </summary>
    private static PopupController Popups => Game.One<PopupController>();

    /// <summary>
    /// Reads the room model rather than live objects, so this is true whenever the node's data
    /// holds an Enemy-type character.
    /// </summary>
    private static bool EnemyAt(int node)
    {
        return Manager.Room.GetNodeByNodeID(node).RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy) != null;
    }

    /// <summary>
    /// Host names an object "Type#n", where n is its 1-based place in Host.Live. If no live enemy
    /// stands on the node, FindIndex gives -1, n becomes 0, and the assert on the tap is what
    /// catches it.
    /// </summary>
    private static void TapEnemyAt(int node)
    {
        int n = Host.Live("EnemyObject").FindIndex(e => ((EnemyObject)e).CurrentNode.RoomNodeData.NodeID == node) + 1;
        Assert.True(Host.Tap("EnemyObject#" + n, "TapToEnemy"));
        // Lets the host run so the attack and any kill play out before the caller checks the room.
        Host.Wait(2);
    }

    private static int LiveFood()
    {
        // Food that has been eaten or picked up is expected to be inactive, so only inactive-aware
        // counting shows it has gone.
        return Engine.FindAll<FoodObject>().Count(f => f.gameObject.activeInHierarchy);
    }

    [Fact]
    public void EnteringAFloorBuildsItWalksInAndShowsItsMessageOnce()
    {
        // The delegate runs before the host starts, so floor 2 is already in the save when the
        // floor is built.
        Game.Enter(seed: 1, save: () => { UserData.CurrentFloor = 2; });
        Assert.Equal(16, Manager.FloorData.Rooms.Count);
        Assert.Equal(38, Hero.CurrentNode);
        Assert.Equal(Manager.Room.GetNodeByNodeID(38).RoomNodeData.GetNodePos(), Manager.Player.transform.localPosition);
        HeaderController header = Game.One<HeaderController>();
        Assert.Equal("02", header.FloorText.text);
        Assert.Equal("100", header.GaugeHPLabel.text);
        Assert.Equal(16, header.headerRoomList.Count);
        Assert.Equal(MessageData.GetFloorMessage(2)[0], Popups.NoButtonPopup.Message.text);
        // Tapping the popup closes it. Calling ShowFloorMessage again afterwards leaves it closed,
        // because the floor message is shown only once.
        Assert.True(Host.Tap("NoButtonMessagePopup", "TapToPopup"));
        Assert.False(Popups.NoButtonPopup.gameObject.activeSelf);
        Manager.ShowFloorMessage();
        Assert.False(Popups.NoButtonPopup.gameObject.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void TappingATileWalksThereAndABorderTapIsRefused()
    {
        Game.Enter(seed: 1);
        // Node 00 is on the border. The tap itself succeeds, but the hero stays on 38.
        Assert.True(Host.Tap("RoomNodeObject@00_node", "SelectNode"));
        Host.Wait(1);
        Assert.Equal(38, Hero.CurrentNode);
        Assert.True(Host.Tap("RoomNodeObject@24_node", "SelectNode"));
        Host.Wait(1);
        Assert.Equal(24, Hero.CurrentNode);
        // The walk from 38 to 24 leaves the stomach at 99.
        Assert.Equal(99, Hero.StomachHP);
        Game.NoErrors();
    }

    [Fact]
    public void DraggingSwapsPlacesAndALineOfThreeSameEnemiesDies()
    {
        Game.Enter(seed: 6);
        // 24 is two rows from 38 in the 7-wide grid that the drag paths step through (±7 per row),
        // so this one-node drag moves nothing.
        Host.Drag(24);
        Host.Wait(1);
        Assert.Equal(38, Hero.CurrentNode);
        // Slimes at 19 and 39 are swapped back onto 18 and 32, either side of the one at 25.
        Host.Drag(31, 24, 17, 18, 19, 26, 33, 32, 39);
        Host.Wait(3);
        Assert.Equal(39, Hero.CurrentNode);
        Assert.False(EnemyAt(18) || EnemyAt(25) || EnemyAt(32));
        Assert.True(EnemyAt(16));
        Assert.Equal(3, UserData.KilledEnemy[(int)EnemyType.Slime]);
        // One drag spent one of the room's line moves: 4 of 5 remain, and the next test removes 5
        // to use them all up.
        Assert.Equal(4, Manager.Room.Data.LineMoveNumber);
        Game.NoErrors();
    }

    [Fact]
    public void OnceTheRoomsLineMovesAreUsedUpADragTakesOneStep()
    {
        Game.Enter(seed: 1);
        // With no line moves left, the same 31-24-17 drag only takes its first step, to 31.
        Manager.Room.Data.ReduceLineMoveNumber(5);
        Host.Drag(31, 24, 17);
        Host.Wait(1);
        Assert.Equal(31, Hero.CurrentNode);
        Game.NoErrors();
    }

    [Fact]
    public void FightingTheRoomEmptyGivesExperienceDropsAndClearsIt()
    {
        Game.Enter(seed: 2);
        // Always taps the first live enemy. The cap of 12 makes a fight that never ends fail on
        // the Assert.Empty below instead of looping forever.
        for (int i = 0; i < 12 && Host.Live("EnemyObject").Count > 0; i++)
            TapEnemyAt(((EnemyObject)Host.Live("EnemyObject")[0]).CurrentNode.RoomNodeData.NodeID);
        Assert.Empty(Host.Live("EnemyObject"));
        Assert.Equal(2, UserData.KilledEnemy[(int)EnemyType.Slime]);
        Assert.Equal(1, UserData.KilledEnemy[(int)EnemyType.Matango]);
        Assert.True(UserData.Experience > 0);
        Assert.True(Hero.CurrentHp < 100);
        Assert.True(LiveFood() > 0);
        // Killing every enemy in room 0 sets that room's stage to Clear.
        Assert.Equal(RoomStage.Clear, Manager.FloorData.Rooms[0].Stage);
        // Each level takes less of a hit than the one before, across level 10 too.
        UserData.UserLevel = 9;
        float hit = Hero.GetShieldDamage(EnemyType.Slime, 100);
        UserData.UserLevel = 10;
        Assert.True(Hero.GetShieldDamage(EnemyType.Slime, 100) < hit);
        Game.NoErrors();
    }

    [Fact]
    public void TheFloor3BossHasItsBossRoomBannerAndMusic()
    {
        Game.Enter(seed: 1, save: () => { UserData.CurrentFloor = 3; });
        Assert.True(Manager.FloorData.Rooms[15].CheckIsBossRoom());
        // Sets the hero's node and the current room by hand, then calls MoveToNewRoomFinish
        // directly to build boss room 15 without walking through a door.
        Hero.CurrentNode = 3;
        DungeonGameManager.CurrentRoom = 15;
        Manager.MoveToNewRoomFinish();
        Host.Wait(1);
        EnemyObject boss = Manager.Room.GetNodeByNodeID(24).RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy) as EnemyObject;
        Assert.Equal(EnemyType.Boss00, boss.Data.Type);
        Assert.Equal("BossRoom", Manager.BossRoom.BossRoomAnimator.CurrentState);
        // Boss music counts only as a looping AudioSource whose clip is named BOSS_BGM.
        Assert.Contains(Engine.FindAll<AudioSource>(), a => a.loop && a.clip != null && a.clip.name == SoundName.BOSS_BGM);
        Game.NoErrors();
    }

    [Theory]
    [InlineData(10, true)]
    [InlineData(100, false)]
    public void FoodIsEatenWhenHungryElseBagged(int stomach, bool eaten)
    {
        // With seed 6, the enemy on 39 drops one food. Stomach 10 means hungry and 100 means full.
        Game.Enter(seed: 6, save: () => { UserData.SaveHp = 50; UserData.SaveStomachHp = stomach; });
        while (EnemyAt(39)) TapEnemyAt(39);
        Assert.Equal(1, LiveFood());
        float hp = Hero.CurrentHp, full = Hero.StomachHP;
        // Stepping onto 39 removes the food from the scene. When hungry, the hero eats it, raising
        // both HP and stomach, and the bag stays empty. When full, it goes into the bag as one
        // item and HP is unchanged.
        Assert.True(Host.Tap("RoomNodeObject@39_node", "SelectNode"));
        Host.Wait(1);
        Assert.Equal(0, LiveFood());
        Assert.Equal(eaten ? 0 : 1, Hero.ListPickupObjectData.Count);
        Assert.Equal(eaten, Hero.CurrentHp > hp && Hero.StomachHP > full);
        Game.NoErrors();
    }

    [Fact]
    public void RestingCostsFifteenStomachForFiveHPAndNeedsMoreThanFifteen()
    {
        Game.Enter(seed: 1, save: () => { UserData.SaveHp = 50; UserData.SaveStomachHp = 30; });
        // Resting spends 15 of the 30 stomach for 5 HP (50 to 55). The second tap, with exactly 15
        // left, changes nothing, because resting needs more than 15.
        Assert.True(Host.Tap("PlayerObject", "TapToPlayer"));
        Assert.Equal(15, Hero.StomachHP);
        Assert.Equal(55, Hero.CurrentHp);
        Host.Tap("PlayerObject", "TapToPlayer");
        Assert.Equal(15, Hero.StomachHP);
        Assert.Equal(55, Hero.CurrentHp);
        // Walking right, hungry: the run clip's step mirrors the hunger overlay with the body.
        Assert.True(Host.Tap("RoomNodeObject@39_node", "SelectNode"));
        // Run(0) applies the first step of the run clip straight away, before the walk to 39 has
        // played.
        Manager.Player.PlayerAnimation.Run(0);
        Assert.Equal(180f, Manager.Player.PlayerAnimation.PlayerImg.transform.localEulerAngles.y);
        Assert.Equal(180f, Manager.Player.PlayerAnimation.SkinImg.transform.localEulerAngles.y);
        Game.NoErrors();
    }

    [Fact]
    public void ANeedleHurtsTheHeroStandingOnItButNotPassingOver()
    {
        Game.Enter(seed: 42);
        // The path crosses 40 and ends on 33, so HP stays at 100. The later drag stops on 40, and
        // standing there costs 20 HP (100 to 80).
        Host.Drag(39, 40, 33);
        Host.Wait(2);
        Assert.Equal(33, Hero.CurrentNode);
        Assert.Equal(100, Hero.CurrentHp);
        Host.Drag(40);
        Host.Wait(2);
        Assert.Equal(40, Hero.CurrentNode);
        Assert.Equal(80, Hero.CurrentHp);
        Game.NoErrors();
    }

    [Fact]
    public void DyingAndDecliningRebirthHalvesRubiesLeavesAGraveAndGoesBackToTitle()
    {
        // 100 experience gives level 2. With 1 HP and 0 stomach, the step to 31 kills the hero,
        // and the two-button popup is the rebirth offer.
        Game.Enter(seed: 1, save: () => { UserData.SaveHp = 1; UserData.SaveStomachHp = 0; UserData.Ruby = 100; UserData.CurrentFloor = 2; UserData.SaveExperience(100); });
        Assert.Equal(2, UserData.UserLevel);
        Assert.True(Host.Tap("RoomNodeObject@31_node", "SelectNode"));
        Host.Wait(4);
        Assert.True(Popups.TwoButtonPopup.gameObject.activeSelf);
        Host.Tap("DungeonGameManager", "BackToTitle");
        // With no diamond saved, Yes opens the diamond shop instead of reviving. No then declines
        // rebirth and the scene stays GamePlay.
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        Assert.True(Popups.DiamonPopup.gameObject.activeSelf);
        Host.Tap("TwoButtonMessagePopup", "TapToNoBtn");
        Host.Wait(1);
        Assert.Equal("GamePlay", Engine.SceneName);
        // Death halves the rubies (100 to 50) and resets the floor to 1 and the level to 1.
        Assert.Equal(50, UserData.Ruby);
        Assert.Equal(1, UserData.CurrentFloor);
        Assert.Equal(2, UserData.DeathRubyFloor);
        // The grave on floor 2 holds 25, half of the 50 rubies that were lost.
        Assert.Equal(25, UserData.DeathRubyNumber);
        Assert.Equal(1, UserData.UserLevel);
        Host.Tap("DungeonGameManager", "BackToTitle");
        Host.Wait(2);
        Assert.Equal("Title", Engine.SceneName);
        Game.NoErrors();
    }

    [Fact]
    public void RebirthForADiamondRevivesTheHero()
    {
        // With one diamond saved, Yes spends it (1 to 0), restores HP to 100 and lets the hero
        // walk again.
        Game.Enter(seed: 1, save: () => { UserData.SaveHp = 1; UserData.SaveStomachHp = 0; UserData.Diamon = 1; });
        Host.Tap("RoomNodeObject@31_node", "SelectNode");
        Host.Wait(4);
        Assert.True(Host.Tap("TwoButtonMessagePopup", "TapToYesBtn"));
        Assert.Equal(0, UserData.Diamon);
        Assert.Equal(100, Hero.CurrentHp);
        Assert.True(Host.Tap("RoomNodeObject@24_node", "SelectNode"));
        Host.Wait(1);
        Assert.Equal(24, Hero.CurrentNode);
        Game.NoErrors();
    }
}
