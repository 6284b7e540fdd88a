/*
 * Runs the sword, shield and fairy shops and the food book through host taps, both from the title
 * (Game.Start) and from the dungeon header (Game.Enter). Each test seeds rubies, diamonds or
 * levels in the save hook and opens a window with Open. It then checks the save, the icons and
 * texts the title or header shows, and which windows are active. In these tests, ruby shortfalls
 * of 60 and 30 cost 6 and 3 diamonds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop's jobs: unlock, equip and level up swords, shields and fairies, and the food book,
/// run from the title and the dungeon as the host runs them.
/// </summary>
public class ShopTests
{
    /// <summary>
    /// Single throws unless exactly one window of that type exists, so a window created twice also
    /// fails the test here.
    /// </summary>
    private static T Window<T>() where T : GameWindowBase
    {
        return Engine.FindAll<T>().Single();
    }

    /// <summary>
    /// Fails the test if the tap is not delivered, then advances half a second so the window can
    /// come up before anything is inspected.
    /// </summary>
    private static void Open(string target, string method)
    {
        Assert.True(Host.Tap(target, method));
        Host.Wait(0.5f);
    }

    [Fact]
    public void TitleUnlocksASwordWithRubiesEquipsItAndCloses()
    {
        Game.Start(save: () => { UserData.Ruby = 500; UserData.MaxClearFloor = 1; });
        Open("Title", "OpenSwordUnlock");
        Assert.True(Window<SwordUnlockWindow>().gameObject.activeInHierarchy);
        Assert.Equal(8, Window<SwordUnlockWindow>().SwordArr.Count);
        // MaxClearFloor is 1, so the fourth sword's buttons cannot be tapped and nothing is
        // equipped.
        Assert.False(Host.Tap("SwordUnlockObject#4", "UnlockSword"));  // locked below its floor
        Assert.False(Host.Tap("SwordUnlockObject#4", "UsingSword"));
        Assert.Equal(SwordType.None, UserData.GetUsingSword());
        Host.Tap("SwordUnlockObject#2", "UnlockSword");
        // Unlocking asks for confirmation first, and nothing is charged until yes.
        Assert.Equal(500, UserData.Ruby);
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        // 500 - 430 = 70 rubies for Gradius. The purchase sets its level to 1, equips it, and
        // updates the title's ruby text and sword icon.
        Assert.Equal(430, UserData.Ruby);
        Assert.Equal(1, UserData.GetSwordLevel(SwordType.Gradius));
        Assert.Equal(SwordType.Gradius, UserData.GetUsingSword());
        Assert.Equal("430", Game.One<Title>().RubyText.text);
        Assert.Same(ResourcesManager.Instance.Swords[(int)SwordType.Gradius], Game.One<Title>().SwordIcon.sprite);
        // Tapping use on the equipped sword takes it off again.
        Host.Tap("SwordUnlockObject#2", "UsingSword");
        Assert.Equal(SwordType.None, UserData.GetUsingSword());
        Host.Tap("GameWindowController", "CloseWindow");
        Assert.False(Window<SwordUnlockWindow>().gameObject.activeInHierarchy);
        Game.NoErrors();
    }

    [Fact]
    public void DungeonShieldAndFairyFollowTheHeaderRowsStayLockedBelowTheirFloorAndDiamondsCoverAShortfall()
    {
        Game.Enter(save: () => { UserData.Ruby = 100; UserData.Diamon = 20; UserData.MaxClearFloor = 10; });
        Open("HeaderController", "OpenShielUnlock");
        ShieldUnlockObject[] shields = Window<ShieldUnlockWindow>().ShieldArr.ToArray();
        // With floor 10 cleared, the fourth shield shows its unlock button but the fifth does not.
        Assert.True(shields[3].UnlockBtn.gameObject.activeSelf);   // Shield04 opens on floor 10
        Assert.False(shields[4].UnlockBtn.gameObject.activeSelf);  // Shield05 waits for floor 20
        Host.Tap("ShieldUnlockObject#1", "UnlockShield");
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        // 100 - 90 = 10 rubies for Shield01, which is then equipped and shown in the header.
        Assert.Equal(90, UserData.Ruby);
        Assert.Equal(ShieldType.Shield01, UserData.GetUsingShield());
        Assert.Same(ResourcesManager.Instance.Shields[1], Game.One<HeaderController>().Shield.sprite);
        PlayerAnimationController hero = DungeonGameManager.Instance.Player.PlayerAnimation;
        // The hero's run sprite comes from resource set 1 while Shield01 is worn and from set 0
        // with none.
        Assert.Same(hero.PlayerResources[1].RunFront, hero.GetRunSprite());
        Host.Tap("ShieldUnlockObject#1", "UsingShield");           // taken off: the hero shows none
        Assert.Equal(ShieldType.None, UserData.GetUsingShield());
        Assert.Same(hero.PlayerResources[0].RunFront, hero.GetRunSprite());
        Host.Tap("GameWindowController", "CloseWindow");

        Open("HeaderController", "OpenFairyUnlock");
        Host.Tap("FairyUnlock#2", "UnlockFairy");                 // Maid: 150 rubies, 60 short
        // The popup's buy part appears because the 90 rubies left fall short. Yes then spends all
        // of them plus 6 of the 20 diamonds and equips the Maid.
        Assert.True(Game.One<TwoButtonMessagePopup>().BuyComponent.activeSelf);
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        Assert.Equal(0, UserData.Ruby);
        Assert.Equal(14, UserData.Diamon);
        Assert.Equal(FairyType.Maid, UserData.GetUsingFairy());
        Assert.Same(ResourcesManager.Instance.Fairies[(int)FairyType.Maid], Game.One<HeaderController>().Fairy.sprite);
        Assert.Equal("0", Game.One<HeaderController>().RubyText.text);
        Game.NoErrors();
    }

    [Fact]
    public void TooFewRubiesAndDiamondsOfferTheDiamondShopWhichChargesNothingUnpaid()
    {
        Game.Start(save: () => { UserData.Ruby = 5; UserData.Diamon = 0; });
        Open("Title", "OpenFairyUnlock");
        Host.Tap("FairyUnlock#1", "UnlockFairy");                 // Girl: 25 rubies
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        BuyDiamonPopup shop = Game.One<BuyDiamonPopup>();
        // Product 0 is refused unpaid: the shop closes and no diamonds, rubies or fairy levels
        // change.
        Host.Tap("BuyDiamonPopup", "BuyProduct", "0");
        Assert.Equal(0, UserData.Diamon);
        Assert.Equal(5, UserData.Ruby);
        Assert.False(shop.gameObject.activeSelf);
        Assert.Equal(0, UserData.GetFairyLevel(FairyType.Girl));
        Game.NoErrors();
    }

    [Fact]
    public void TheTutorialKeepsTheHeaderShopsShut()
    {
        Game.Enter(tutorialDone: false);
        // Both taps are delivered, yet during the tutorial neither the sword window nor the book
        // window is created.
        Assert.True(Host.Tap("HeaderController", "OpenSwordUnlock"));
        Assert.True(Host.Tap("HeaderController", "OpenBookWindow"));
        Host.Wait(0.5f);
        Assert.Empty(Engine.FindAll<SwordUnlockWindow>());
        Assert.Empty(Engine.FindAll<FoodWindownObject>());
    }

    [Fact]
    public void ChangeWindowSwitchesToTheLevelUpWindowWhichSpendsRubiesAndBack()
    {
        Game.Start(save: () => { UserData.Ruby = 100; UserData.SetSwordLevel(SwordType.Gradius, 1); });
        Open("Title", "OpenSwordUnlock");
        Open("GameWindowController", "ChangeWindow");
        Assert.False(Window<SwordUnlockWindow>().gameObject.activeInHierarchy);
        Assert.True(Window<SwordLevelUpWindow>().gameObject.activeInHierarchy);
        // The first row's sword is not owned, so the tap is refused, the rubies stay at 100 and
        // the level stays 0.
        Assert.False(Host.Tap("SwordLevelUpObject#1", "LevelUpSword")); // not owned: its button is hidden
        Assert.Equal(100, UserData.Ruby);
        Assert.Equal(0, UserData.GetSwordLevel(Window<SwordLevelUpWindow>().SwordArr[0].Type));
        // A 1 → 2 level-up takes 40 rubies, and the next price shown is 80.
        Host.Tap("SwordLevelUpObject#2", "LevelUpSword");         // Gradius 1 -> 2: 40 rubies
        Assert.Equal(60, UserData.Ruby);
        Assert.Equal(2, UserData.GetSwordLevel(SwordType.Gradius));
        Assert.Equal("80", Window<SwordLevelUpWindow>().SwordArr[1].RubyLevelUpText.text);
        Assert.Equal("60", Game.One<Title>().RubyText.text);
        // ChangeWindow toggles, so a second call returns to the unlock window.
        Open("GameWindowController", "ChangeWindow");
        Assert.True(Window<SwordUnlockWindow>().gameObject.activeInHierarchy);
        Assert.False(Window<SwordLevelUpWindow>().gameObject.activeInHierarchy);
        Game.NoErrors();
    }

    [Fact]
    public void DungeonLevelUpShortOfRubiesIsMadeUpWithDiamonds()
    {
        Game.Enter(save: () => { UserData.Ruby = 10; UserData.Diamon = 5; UserData.SetShieldLevel(ShieldType.Shield02, 1); });
        Open("HeaderController", "OpenShielUnlock");
        Open("GameWindowController", "ChangeWindow");
        // The level-up asks before charging, so the level is still 1 until yes.
        Host.Tap("ShieldLevelUpObject#2", "LevelUpShield");       // 40 rubies: 30 short, 3 diamonds
        Assert.Equal(1, UserData.GetShieldLevel(ShieldType.Shield02));
        Host.Tap("TwoButtonMessagePopup", "TapToYesBtn");
        Assert.Equal(2, UserData.GetShieldLevel(ShieldType.Shield02));
        Assert.Equal(0, UserData.Ruby);
        // 10 rubies and 3 diamonds are spent; the window's diamond text and the header's ruby text
        // both follow.
        Assert.Equal(2, UserData.Diamon);
        Assert.Equal("2", Game.One<GameWindowController>().DiamonText.text);
        Assert.Equal("0", Game.One<HeaderController>().RubyText.text);
        Game.NoErrors();
    }

    [Fact]
    public void TheBookShowsSixteenRowsPerPageAndClearsTheNewFlagInTitleAndDungeon()
    {
        Game.Start(save: () =>
        {
            // One kill of the first enemy and a new-food flag for the slime's normal food.
            UserData.KilledEnemy[0] = 1;
            UserData.SaveEnemyKilledNumber();
            UserData.SetNewFood(EnemyType.Slime, FoodType.Normal);
        });
        Open("Title", "OpenBookWindow");
        FoodWindow book = Game.One<FoodWindow>();
        Assert.Equal(16, book.Food01Obj.Count(row => row.gameObject.activeInHierarchy));
        Assert.True(book.Food01Obj[0].UnlockObj.activeSelf);     // one slime killed: the omelette is known
        Assert.True(book.Food01Obj[0].NewImg.activeSelf);
        // Opening the book shows the new badge once and clears the flag in the save at the same
        // time.
        Assert.Equal(0, UserData.GetIsNewFood(EnemyType.Slime, FoodType.Normal));
        // Pages to the second sixteen rows and hides the first page.
        Host.Tap("FoodWindow", "ChangeWindow");
        Assert.Equal(16, book.Food02Obj.Count(row => row.gameObject.activeInHierarchy));
        Assert.Equal(0, book.Food01Obj.Count(row => row.gameObject.activeInHierarchy));
        Host.Tap("FoodWindow", "CloseFoodWindow");
        // Closing hides the book's UI and its second page.
        Assert.False(book.UIObj.activeSelf);
        Assert.False(book.Food2Obj.activeSelf);

        Host.Tap("Title", "GoToGamePlay");
        Host.Wait(3);
        Open("HeaderController", "OpenBookWindow");
        book = Game.One<FoodWindow>();
        Assert.Equal(16, book.Food01Obj.Count(row => row.gameObject.activeInHierarchy));
        // Since the flag was cleared in the title, the dungeon's book shows no badge.
        Assert.False(book.Food01Obj[0].NewImg.activeSelf);
        Game.NoErrors();
    }
}
