using UnityEngine;
using Xunit;

/// <summary>
/// The title's jobs, run from the start as the host runs them.
/// </summary>
public class TitleTests
{
    [Fact]
    public void BootOpensTheTitleAndStartLoadsTheSavedFloor()
    {
        Game.Start(save: () => { UserData.CurrentFloor = 4; UserData.Ruby = 1234; });
        Assert.Equal("Title", Engine.SceneName);
        Assert.Equal("1234", Game.One<Title>().RubyText.text);
        Host.Tap("Title", "GoToGamePlay");
        Assert.True(Game.One<PopupController>().LoadingObj.activeSelf);
        Host.Wait(3);
        Assert.Equal("GamePlay", Engine.SceneName);
        Assert.Equal(4, DungeonGameManager.FloorNumber);
        Assert.False(Game.One<PopupController>().LoadingObj.activeSelf);
        Game.NoErrors();
    }
}
