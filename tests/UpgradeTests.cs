/*
 * Checks the map's castle, totem and talent screens: what each one shows, what an upgrade costs
 * and raises, and how each refuses when coins, diamonds or stars run short, below the unlocking
 * stage, or at its top level. OpenScreen puts a player past the tutorial and sign-in on the map
 * and opens one screen. Tests set the counters they need before opening a screen, or reopen it
 * after changing them.
 */
using System;
using UnityEngine;
using Xunit;

public class UpgradeTests
{
    // A player past the tutorial on the map, already signed in today, with the screen of `button` open.
    static void OpenScreen(string button)
    {
        GameManager.Tutorial = 10;
        GameManager._saveDay = DateTime.Now.DayOfYear;
        TimeServer.fixedNow = default(DateTime);
        Game.Open("SelectMap");
        Game.Click(button);
        Game.Wait(0.6f);
    }

    [Fact]
    public void CastleUpgradesWithCoinsUpToTheStageReachedPlusFour()
    {
        Game.NewPlayer();
        OpenScreen("Castle");
        string screen = Game.Screen();
        Assert.Contains("Board/Level: \"Lv:1\"", screen);
        Assert.Contains("Board/Attack: \"20\"", screen);
        Assert.Contains("Board/HP: \"500\"", screen);
        Assert.Contains("Next/AttackUp: \"+8\"", screen);
        Assert.Contains("Next/HPUp: \"+100\"", screen);
        // A level 1 castle shows attack 20 and HP 500, gains 8 attack and 100 HP per level, and
        // costs 143 coins to upgrade.
        Assert.Contains("Upgrade/Price: \"143\"", screen);
        Assert.Contains("Castle/PointRed", screen);

        Game.Click("Upgrade");
        Game.Click("Upgrade");
        Game.Click("Upgrade");
        Assert.Equal(4, GameManager.levelCastle);
        // The three upgrades cost 143, 192 and 247, which leaves 1000 − 582 = 418 coins.
        Assert.Equal(1000 - 143 - 192 - 247, GameManager.totalCoin);
        screen = Game.Screen();
        Assert.Contains("Board/Level: \"Lv:4\"", screen);
        Assert.Contains("Board/Defense: \"14\"", screen);
        Assert.Contains("Main Camera/Coin: \"418\"", screen);
        Assert.DoesNotContain("Castle/PointRed", screen);

        // A fourth press at level 4 is refused with the coins unchanged, and the message asks for
        // one more stage passed.
        Game.Click("Upgrade");
        Assert.Equal(4, GameManager.levelCastle);
        Assert.Equal(418, GameManager.totalCoin);
        Assert.Contains("You can upgrade your castle after passed 1 level!", Game.Screen());

        Game.Click("Close");
        Game.Wait(0.6f);
        Assert.Null(Game.Find<SystemCastleController>());
        Game.NoErrors();
    }

    [Fact]
    public void CastleRefusesShortCoinsAndStopsAtMaxLevel()
    {
        Game.NewPlayer();
        // 100 coins is less than the 143 the first upgrade costs.
        GameManager.totalCoin = 100;
        OpenScreen("Castle");
        Game.Click("Upgrade");
        Assert.Equal(1, GameManager.levelCastle);
        Assert.Contains("Not enough coins!", Game.Screen());

        Game.Click("Close");
        Game.Wait(0.6f);
        // At level 100 with key_stage 119 the press spends nothing, and no next-level gains are
        // shown.
        GameManager.levelCastle = 100;
        GameManager.key_stage = 119;
        GameManager.totalCoin = 1000000;
        Game.Click("Castle");
        Game.Wait(0.6f);
        Game.Click("Upgrade");
        string screen = Game.Screen();
        Assert.Contains("Upgrade/Price: \"Max level\"", screen);
        Assert.Contains("Board/Level: \"Lv:100\"", screen);
        Assert.DoesNotContain("AttackUp", screen);
        Assert.Equal(100, GameManager.levelCastle);
        Assert.Equal(1000000, GameManager.totalCoin);
        Game.NoErrors();
    }

    [Fact]
    public void TotemUpgradesWithDiamondsTimesItsLevel()
    {
        Game.NewPlayer();
        // Stage 8 opens the totems, and 300 diamonds pays exactly for levels 2 to 4 at 50, 100 and
        // 150.
        GameManager.key_stage = 8;
        GameManager.totalDiamond = 300;
        OpenScreen("Totem");
        Game.Click("Totem2");
        string screen = Game.Screen();
        Assert.Contains("Totem2/Selected: [selected]", screen);
        Assert.Contains("Board/Effect: \"Gold dropoed increased by 10%\"", screen);
        Assert.Contains("Upgrade/Price: \"50\"", screen);

        Game.Click("Upgrade");
        Game.Click("Upgrade");
        Game.Click("Upgrade");
        Assert.Equal(4, GameManager.levelTotem[2]);
        Assert.Equal(0, GameManager.totalDiamond);
        screen = Game.Screen();
        Assert.Contains("Totem2/Level: \"Lv:4\"", screen);
        Assert.Contains("Totem0/Level: \"Lv:1\"", screen);
        // The effect grows by 10% and the price by 50 per level, so level 4 shows 40% and 200,
        // more than the 0 diamonds left.
        Assert.Contains("Board/Effect: \"Gold dropoed increased by 40%\"", screen);
        Assert.Contains("Upgrade/Price: \"200\"", screen);

        Game.Click("Upgrade");
        Assert.Equal(4, GameManager.levelTotem[2]);
        Assert.Contains("Not enough diamonds!", Game.Screen());
        Game.NoErrors();
    }

    [Fact]
    public void TotemsStopAtFiveAndAreClosedBelowStageEight()
    {
        Game.NewPlayer();
        // Below stage 8 only the unlock message appears, and no totem screen opens.
        GameManager.key_stage = 7;
        OpenScreen("Totem");
        Assert.Contains("Unlock after pass 8 level!", Game.Screen());
        Assert.Null(Game.Find<SystemTotemController>());

        GameManager.key_stage = 8;
        // With totem 0 at level 5, the press shows Max level and changes neither its level nor the
        // 1000 diamonds.
        GameManager.levelTotem[0] = 5;
        GameManager.totalDiamond = 1000;
        Game.Click("Totem");
        Game.Wait(0.6f);
        Game.Click("Upgrade");
        Assert.Contains("Upgrade/Price: \"Max level\"", Game.Screen());
        Assert.Equal(5, GameManager.levelTotem[0]);
        Assert.Equal(1000, GameManager.totalDiamond);
        Game.NoErrors();
    }

    [Fact]
    public void TalentUpgradesWithStarsAndOpensTheNextOfItsRow()
    {
        Game.NewPlayer();
        GameManager.key_stage = 5;
        GameManager.totalStars = 20;
        OpenScreen("Talent");
        string screen = Game.Screen();
        Assert.Contains("Board/Name: \"Power Shot\"", screen);
        Assert.Contains("Board/Text: \"Increase attack of castle: 0%\"", screen);
        Assert.Contains("Upgrade/Label: \"UPGRADE 2\"", screen);
        Assert.Contains("Board/Stars: \"20\"", screen);
        Assert.Contains("Board/Talent1: [gray2]", screen);
        Assert.Contains("Board/Talent4: [ic2-1]", screen);
        // Talent1 stays grey, and pressing it is not taken until Talent0 has a level.
        Assert.False(UnityEngine.Player.Click("Talent1", 1));

        // The first level costs 2 stars (20 to 18) and adds 5% castle attack; Talent1 then opens.
        Game.Click("Upgrade");
        Assert.Equal(1, GameManager.levelTalent[0]);
        Assert.Equal(18, GameManager.totalStars);
        screen = Game.Screen();
        Assert.Contains("Talent0/Box/Level: \"1\"", screen);
        Assert.Contains("Board/Text: \"Increase attack of castle: 5%\"", screen);
        Assert.Contains("Upgrade/Label: \"UPGRADE 3\"", screen);
        Assert.Contains("Board/Stars: \"18\"", screen);
        Assert.Contains("Board/Talent1: [ic1-2]", screen);

        Game.Click("Talent1");
        Assert.Contains("Board/Name: \"Fatal Shot\"", Game.Screen());
        // Talent1 at level 0 also costs 2 stars (18 to 16).
        Game.Click("Upgrade");
        Assert.Equal(1, GameManager.levelTalent[1]);
        Assert.Equal(16, GameManager.totalStars);
        Game.NoErrors();
    }

    [Fact]
    public void TalentRefusesShortStarsAndStopsAtFive()
    {
        Game.NewPlayer();
        GameManager.key_stage = 4;
        OpenScreen("Talent");
        Assert.Contains("Unlock after pass 5 level!", Game.Screen());
        Assert.Null(Game.Find<SystemTalentController>());

        GameManager.key_stage = 5;
        // 1 star is less than the 2 a first level costs.
        GameManager.totalStars = 1;
        // Talent4 at level 5 is at its top, so later pressing Upgrade on it spends none of the 100
        // stars.
        GameManager.levelTalent[4] = 5;
        Game.Click("Talent");
        Game.Wait(0.6f);
        Game.Click("Upgrade");
        Assert.Equal(0, GameManager.levelTalent[0]);
        Assert.Contains("Not enough stars!", Game.Screen());

        GameManager.totalStars = 100;
        Game.Click("Talent4");
        Game.Click("Upgrade");
        Assert.Contains("Upgrade/Label: \"MAX LEVEL\"", Game.Screen());
        Assert.Equal(5, GameManager.levelTalent[4]);
        Assert.Equal(100, GameManager.totalStars);
        Game.NoErrors();
    }

    [Fact]
    public void TalentResetGivesBackTheStarsEarned()
    {
        Game.NewPlayer();
        GameManager.key_stage = 5;
        int[] stars = { 3, 3, 2, 1, 3 };
        // The stars earned per stage sum to 3 + 3 + 2 + 1 + 3 = 12.
        for (int i = 0; i < stars.Length; i++) GameManager.key_star[i] = stars[i];
        GameManager.levelTalent[0] = 2;
        GameManager.levelTalent[1] = 1;
        GameManager.totalStars = 3;
        OpenScreen("Talent");
        Game.Click("Reset");
        // After a reset, totalStars equals the 12 stars earned rather than the 3 left plus a
        // refund, and both talents that were upgraded drop back to 0.
        Assert.Equal(12, GameManager.totalStars);
        Assert.Equal(0, GameManager.levelTalent[0]);
        Assert.Equal(0, GameManager.levelTalent[1]);
        string screen = Game.Screen();
        Assert.Contains("Board/Stars: \"12\"", screen);
        Assert.Contains("Board/Talent1: [gray2]", screen);
        Game.NoErrors();
    }
}
