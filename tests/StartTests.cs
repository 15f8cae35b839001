/*
 * Plays a new player from the menu through loading to the map, checking the music, loaded data,
 * login dialog, loading bar, first map and sound toggle. SaveTests fills nearly every saved
 * GameManager field, lets the map save them, and after Game.Restart checks that each one comes
 * back. Its second test drives Program.Main from scripted console input to show that quitting
 * keeps the sound setting.
 */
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
        // A new player's data holds 11 heroes and 35 items, and the login dialog is shown over the
        // menu.
        Assert.Equal(11, DataController.HeroesBag.Count);
        Assert.Equal(35, DataController.Items.Count);
        Assert.True(GameObject.Find("LoginDialog").activeSelf);

        Game.Click("Start");
        Game.Wait(1.2f);
        string loading = Game.Screen();
        Assert.Contains("---- LoadingSelectMap ----", loading);
        // The pattern needs two digits with a nonzero first one, so at 1.2 s the bar must be
        // between 10% and 99%, neither empty nor full.
        Assert.Matches("Loading/Bar: \\[loadingBar [1-9]\\d%\\]", loading);
        Game.Wait(2f);
        string map = Game.Screen();
        Assert.Contains("---- SelectMap ----", map);
        // A new player has no stars and only stage 1 on the map.
        Assert.Contains("Stars: \"0 /3\"", map);
        Assert.Contains("Stages/stage1: [levelIce0]", map);
        Assert.DoesNotContain("stage2", map);

        // Each Sound press flips key_sound, swaps the icon and mutes or unmutes the map music.
        Game.Click("Sound");
        Assert.Equal(0, GameManager.key_sound);
        map = Game.Screen();
        Assert.Contains("[soundnot]", map);
        Assert.Contains("music MusicSelectMap (muted)", map);
        Game.Click("Sound");
        Assert.Contains("[soundopen]", Game.Screen());
        Assert.DoesNotContain("(muted)", Game.Screen());
        Game.NoErrors();
    }
}

public class SaveTests
{
    [Fact]
    public void TheMapSavesAndARestartRestoresEveryField()
    {
        Game.NewPlayer();
        GameManager.Tutorial = 10;
        GameManager.totalCoin = 777;
        GameManager.totalDiamond = 55;
        GameManager.totalStars = 9;
        GameManager.key_stage = 3;
        GameManager.key_stageDragon = 2;
        GameManager.levelCastle = 4;
        GameManager.countListItem = 6;
        GameManager._saveDay = 100;
        GameManager.countGolbin = 1;
        GameManager.countResetDragon = 2;
        GameManager.rate = 1;
        GameManager.levelHero[1] = 5;
        GameManager.levelStarHero[1] = 3;
        GameManager.levelTalent[2] = 1;
        GameManager.levelTotem[4] = 2;
        GameManager.soulStone[6] = 8;
        GameManager.allHeroBattle[1] = 1;
        GameManager.receive[0] = 2;
        GameManager.progressMission[2] = 40;
        GameManager.BonusSignIn[0] = 2;
        GameManager.MonthCardBonus[1] = 1;
        GameManager.countDayMonthCard[1] = 29;
        GameManager.key_Pack[0] = 1;
        GameManager.key_star[2] = 3;
        GameManager.levelSkilHero[1] = new Vector4(2, 3, 1, 0);
        DataController.HeroesBag.Add(HeroesBag.Create(1, 5, -1, -1, -1, -1, -1));
        DataController.ItemBags.Add(ItemController.Create(5, 12, 3, 1));
        Game.Open("SelectMap");
        Game.Click("Sound");
        // The map is opened again after Sound, so the muted setting is saved along with everything
        // else before Restart.
        Game.Open("SelectMap");

        Game.Restart();
        // The expected values follow the order of the fields listed; key_sound is the 0 left by
        // the Sound press.
        Assert.Equal(new object[] { 10, 777, 55, 9, 3, 2, 4, 6, 100, 1, 2, 0, 1 }, new object[] { GameManager.Tutorial,
            GameManager.totalCoin, GameManager.totalDiamond, GameManager.totalStars, GameManager.key_stage,
            GameManager.key_stageDragon, GameManager.levelCastle, GameManager.countListItem, GameManager._saveDay,
            GameManager.countGolbin, GameManager.countResetDragon, GameManager.key_sound, GameManager.rate });
        Assert.Equal(new object[] { 5, 3, 1, 2, 8, 1, 2, 40, 2, 1, 29, 1, 3 }, new object[] { GameManager.levelHero[1],
            GameManager.levelStarHero[1], GameManager.levelTalent[2], GameManager.levelTotem[4], GameManager.soulStone[6],
            GameManager.allHeroBattle[1], GameManager.receive[0], GameManager.progressMission[2], GameManager.BonusSignIn[0],
            GameManager.MonthCardBonus[1], GameManager.countDayMonthCard[1], GameManager.key_Pack[0], GameManager.key_star[2] });
        Assert.Equal(new Vector4(2, 3, 1, 0).ToString(), GameManager.levelSkilHero[1].ToString());
        Assert.Equal(5, DataController.HeroesBag[0].IDItem1);
        Assert.Equal(12, DataController.ItemBags[0].TypeOfItem);

        Game.Open("SelectMap");
        string map = Game.Screen();
        Assert.Contains("Coin: \"777\"", map);
        Assert.Contains("[soundnot]", map);
        // With key_stage 3, the map lists stages up to stage4.
        Assert.Contains("stage4", map);
    }

    [Fact]
    public void QuitSavesWhatWasDoneOnTheMap()
    {
        Game.NewPlayer();
        // The script presses Start, waits 3.5 s, which covers the 3.2 s of loading seen above,
        // presses Sound, then quits.
        System.Console.SetIn(new System.IO.StringReader("click Start\nwait 3.5\nclick Sound\nquit\n"));
        Program.Main(new string[0]);
        Assert.Equal(0, GameManager.key_sound);

        Game.Restart();
        Assert.Equal(0, GameManager.key_sound);
    }
}
