/*
 * Drives the title scene through host taps and checks what is left behind by the save, the scene
 * switch, the opening and ending sequences, diamond purchases and the leaderboard. Each test
 * instance routes Debug output into its own log list, so assertions can look for lines such as the
 * store link and leaderboard output. Host.Start restarts at the title on the same persistent data
 * path, showing what survives a restart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The title's jobs, run from the start as the host runs them.
/// </summary>
public class TitleTests : IDisposable
{
    private readonly List<string> log = new List<string>();

    /// <summary>
    /// xUnit creates a new instance for each test, so the log only ever holds that test's lines.
    /// </summary>
    public TitleTests() { Debug.Output = log.Add; }

    public void Dispose()
    {
        // Runs after each test: output goes back to the console, and paid purchases are switched
        // off so they do not carry into the next test.
        Debug.Output = Console.WriteLine;
        IAP.AnswerPaidForTests = false;
    }

    [Fact]
    public void BootOpensTheTitleAndStartResumesTheSavedGameOnce()
    {
        Game.Start(save: () =>
        {
            UserData.CurrentFloor = 4; UserData.Ruby = 1234;
            UserData.SaveHp = 42; UserData.SaveStomachHp = 37; UserData.PickupObjectList = new[] { "0:0:0" };
        });
        Assert.Equal("Title", Engine.SceneName);
        Assert.Equal("1234", Game.One<Title>().RubyText.text);
        int builds = 0;
        Action build = Engine.Scenes["GamePlay"];
        // Wraps the GamePlay scene builder to count its runs; the double tap below must build the
        // scene only once.
        Engine.Scenes["GamePlay"] = () => { builds++; build(); };
        Host.Tap("Title", "GoToGamePlay");
        Host.Tap("Title", "GoToGamePlay");
        // The loading cover shows right after the tap and is gone once the scene has loaded.
        Assert.True(Game.One<PopupController>().LoadingObj.activeSelf);
        Host.Wait(3);
        Assert.Equal(1, builds);
        Assert.Equal("GamePlay", Engine.SceneName);
        Assert.Equal(4, DungeonGameManager.FloorNumber);
        PlayerData hero = Game.One<PlayerObject>().Data;
        Assert.Equal(42, hero.CurrentHp);
        Assert.Equal(37, hero.StomachHP);
        Assert.Single(hero.ListPickupObjectData);
        Assert.False(Game.One<PopupController>().LoadingObj.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void TitleShowsTheSaveAndHidesTheItemsDuringTheTutorial()
    {
        Game.Start(tutorialDone: false, save: () =>
        {
            UserData.Ruby = 1500; UserData.Diamon = 30;
            UserData.SetUsingSword(SwordType.Gradius); UserData.SetUsingShield(ShieldType.Shield01); UserData.SetUsingFairy(FairyType.Maid);
            // A kill count is written straight to prefs under the key plus index 3 and comes back
            // as KilledEnemy[3] = 7.
            PlayerPrefs.SetInt(UserData.ENEMY_KILLED_KEY + 3, 7);
        });
        Title title = Game.One<Title>();
        ResourcesManager art = Game.One<ResourcesManager>();
        Assert.Equal("1500", title.RubyText.text);
        Assert.Equal("30", title.DiamonText.text);
        // Gradius shows sprite 2, Shield01 sprite 1 and the Maid fairy art 2.
        Assert.Same(title.SwordSprite[2], title.Sword.sprite);
        Assert.Same(title.ShieldSprite[1], title.Shield.sprite);
        Assert.Same(art.Fairies[2], title.FairyIcon.sprite);
        // During the tutorial the shop and book icons are hidden and their taps are refused.
        Assert.False(title.SwordIcon.gameObject.activeSelf || title.ShieldIcon.gameObject.activeSelf
            || title.FairyIcon.gameObject.activeSelf || title.BookIconObj.activeSelf);
        Assert.False(Host.Tap("Title", "OpenSwordUnlock"));
        Assert.False(Host.Tap("Title", "OpenBookWindow"));
        Host.Wait(0.5f);
        Assert.Empty(Engine.FindAll<SwordUnlockWindow>());
        // The food window's animator has never entered a state, so the book never opened.
        Assert.Null(Game.One<FoodWindow>().WindownAnimator.CurrentState);
        Assert.Equal(7, UserData.KilledEnemy[3]);
        Assert.Contains("Adfurikun: would show banner ad 0", log);
        Game.NoErrors();
    }

    [Fact]
    public void OpeningPlaysOnFirstLaunchOnlyThenTheTitleShows()
    {
        // FirstOpenApp = 0 marks a first launch, so the opening covers the title.
        Game.Start(save: () => UserData.FirstOpenApp = 0);
        Title title = Game.One<Title>();
        OpenWindow opening = Game.One<OpenWindow>();
        Assert.False(title.ParentGroup.activeSelf);
        Host.Tap("OpenWindow", "ChangeOpenStep");
        Assert.Equal(1, opening.StepOpen);
        // Three further taps, each after a wait, walk the opening through its steps. Seven more
        // seconds let it close and set FirstOpenApp to 1.
        foreach (float wait in new[] { 0.5f, 4, 3 }) { Host.Wait(wait); Host.Tap("OpenWindow", "ChangeOpenStep"); }
        Host.Wait(7);
        Assert.False(opening.gameObject.activeSelf);
        Assert.Equal(1, UserData.FirstOpenApp);
        Assert.True(title.ParentGroup.activeSelf);
        Assert.Equal("0", title.DiamonText.text);

        // After a restart on the same data, the opening stays hidden.
        Host.Start(Application.persistentDataPath);
        Assert.False(Engine.FindAll<OpenWindow>().Single().gameObject.activeSelf);
        Assert.Equal("0", Game.One<Title>().DiamonText.text);
        Game.NoErrors();
    }

    [Fact]
    public void EndingRunsThroughItsStepsThenTheTitleAndTheStoreOpen()
    {
        Game.Start(save: () => UserData.Ruby = 7);
        Host.Tap("Title", "TestEnding");
        Host.Wait(0.5f);
        EndingWindow ending = Game.One<EndingWindow>();
        // The ruby text is empty or null while the ending plays; it reads 7 again once the title
        // returns.
        Assert.Equal("", Game.One<Title>().RubyText.text ?? "");
        // At most 40 taps, so an ending that never closes ends the loop and fails the next
        // assertion.
        for (int i = 0; i < 40 && ending.gameObject.activeSelf; i++) { Host.Tap("EndingWindow", "ChangeOpenStep"); Host.Wait(0.5f); }
        Assert.False(ending.gameObject.activeSelf);
        Assert.Equal(4, ending.StepOpen);
        Assert.Equal(2, UserData.FinishApp);
        Assert.Equal("7", Game.One<Title>().RubyText.text);
        // The ending finishes by opening the store, which shows as a logged OpenURL line.
        Assert.Contains("OpenURL " + GameDataParamater.ANDROID_STORE_URL, log);
        Game.NoErrors();
    }

    [Fact]
    public void TutorialButtonWipesTheSaveAndStartsTheTutorial()
    {
        Game.Start(save: () => { UserData.Ruby = 99; UserData.CurrentFloor = 5; });
        Host.Tap("Title", "Tutorial");
        Host.Wait(3);
        Assert.Equal("GamePlay", Engine.SceneName);
        // The tutorial button wipes the save: 99 rubies become 0 and floor 5 goes back to floor 1.
        Assert.Equal(0, UserData.Ruby);
        Assert.Equal(1, DungeonGameManager.FloorNumber);
        Assert.True(Game.One<TutorialWindow>().gameObject.activeInHierarchy);
        Game.NoErrors();
    }

    [Fact]
    public void BuyingDiamondsIsRefusedUnpaidAndAddsThePackWhenPaid()
    {
        Game.Start(save: () => UserData.Diamon = 5);
        Title title = Game.One<Title>();
        Host.Tap("Title", "BuyDiamon");
        BuyDiamonPopup popup = Game.One<BuyDiamonPopup>();
        // Unpaid, product 2 closes the popup and the loading cover and leaves the 5 diamonds as
        // they were.
        Host.Tap("BuyDiamonPopup", "BuyProduct", "2");
        Assert.False(popup.gameObject.activeSelf);
        Assert.False(Game.One<PopupController>().LoadingObj.activeSelf);
        Assert.Equal(5, UserData.Diamon);
        Host.Tap("Title", "BuyDiamon");
        Host.Tap("BuyDiamonPopup", "CloseBuyDiamonPopup");
        Assert.False(popup.gameObject.activeSelf);
        Assert.Equal(5, UserData.Diamon);

        IAP.AnswerPaidForTests = true;
        Host.Tap("Title", "BuyDiamon");
        Host.Tap("BuyDiamonPopup", "BuyProduct", "3");
        Assert.False(popup.gameObject.activeSelf);
        // Paid, product 3 adds 120: 5 + 120 = 125, shown on the title as well.
        Assert.Equal(125, UserData.Diamon);
        Assert.Equal("125", title.DiamonText.text);
        Game.NoErrors();
    }

    [Fact]
    public void FloorChangesReachTheLeaderboardThatTheTitleShows()
    {
        // Scores are cleared first, so the values below come from this test only.
        Social.Reset();
        Game.Enter();
        Host.Tap("DungeonGameManager", "ChangeFloor", "3");
        Host.Wait(4);
        // Changing to floor 3 posts 3 to the max-floor board and some score to the experience
        // board.
        Assert.Equal(3, Social.Scores["LEADERBOARD_ID_MAX_FLOOR"]);
        Assert.True(Social.Scores.ContainsKey("LEADERBOARD_ID_EXPERIENCE"));

        Host.Start(Application.persistentDataPath);
        Host.Tap("Title", "ShowRanking");
        // ShowRanking logs each board as an indented "id: score" line.
        Assert.Contains("  LEADERBOARD_ID_MAX_FLOOR: 3", log);
        Game.NoErrors();
    }

    [Fact]
    public void DebugButtonsAddDiamondsAndReplayTheOpening()
    {
        Game.Start();
        Host.Tap("Title", "AddDiamon");
        // After the debug button the save holds 5000 diamonds.
        Assert.Equal(5000, UserData.Diamon);
        Host.Tap("Title", "TestOpen");
        Host.Wait(0.5f);
        // TestOpen resets the first-launch flag and replays the opening from step 1 with the title
        // hidden.
        Assert.Equal(0, UserData.FirstOpenApp);
        Assert.Equal(1, Game.One<OpenWindow>().StepOpen);
        Assert.False(Game.One<Title>().ParentGroup.activeSelf);
        Game.NoErrors();
    }
}
