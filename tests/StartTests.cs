using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void MenuStartsAndReachesTheMap()
    {
        Game.NewPlayer();
        Game.Open("Menu");
        string menu = Game.Screen();
        Assert.Contains("music MusicMenu", menu);
        Assert.Contains("Start", menu);
        Assert.Equal(11, DataController.HeroesBag.Count);
        Assert.Equal(35, DataController.Items.Count);
        Assert.True(GameObject.Find("LoginDialog").activeSelf);

        Game.Click("Start");
        Game.Wait(3f);
        string map = Game.Screen();
        Assert.Contains("---- SelectMap ----", map);
        Assert.Contains("Stars: \"0 /3\"", map);
        Assert.Contains("Stages/stage1: [levelIce0]", map);
        Assert.DoesNotContain("stage2", map);
        Game.NoErrors();
    }
}
