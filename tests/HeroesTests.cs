using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HeroesTests
{
    // A player past the tutorial (the menu made the bags) on the map, with the heroes screen open.
    static void OpenHeroes()
    {
        // Callers call Game.NewPlayer first; this sets no player.
        GameManager.Tutorial = 10;
        Game.Open("Menu");
        Game.Open("SelectMap");
        Game.Click("Heroes");
        Game.Wait(1f);
    }

    static string Line(string screen, string path)
    {
        // The whole line from the path to its end, or an empty string if the path is missing.
        return Regex.Match(screen, Regex.Escape(path) + ": [^\n]*").Value;
    }

    [Fact]
    public void ViewBoardsInfoNextBackAndClose()
    {
        Game.NewPlayer();
        Game.Open("Menu");
        // Alleria's first box points at item number 0, created just below at type 0 and level 1.
        DataController.HeroesBag[0].IDItem1 = 0;
        DataController.ItemBags.Add(ItemController.Create(0, 0, 1, 1));
        GameManager.levelTalent[8] = 1;
        GameManager.levelTalent[9] = 1;
        OpenHeroes();
        string board = Game.Screen();
        Assert.Contains("Board/Hero0: [Herosbg1]", board);
        Assert.Contains("Board/Hero0/Name: \"Alleria\"", board);
        Assert.Contains("Board/Hero0/Skill1: [AlleriaSkill1]", board);
        Assert.Contains("Board/Hero0/Skill2/Lock: [lockSkill]", board);
        Assert.Contains("Board/Hero0/InTeam: [iconBattle]", board);
        Assert.Contains("Board/Hero1/Level: \"1\"", board);
        Assert.DoesNotContain("Hero1/Skill1", board);
        Assert.DoesNotContain("Hero1/InTeam", board);

        Game.Click("Hero0");
        Game.Wait(1f);
        string info = Game.Screen();
        Assert.Contains("Board/Level: \"Lv: 1\"", info);
        Assert.Contains("Board/Attack: \"51.15\"", info);   // 33 + item 16.5 + talent 5%
        // 17.325 is 49.5 − 33 rounded up by the 5% talent; 49.5 is the level 2 attack
        // LevelUpCostsTheNextLevelsPrice sees without item or talent.
        Assert.Contains("Board/Attack/Next: \"+17.325\"", info);
        Assert.Contains("Board/Speed: \"0.85\"", info);
        Assert.Contains("Board/Crit: \"5.3\"", info);        // 3.3 + talent 2
        Assert.Contains("Board/ArmorPenetration: \"2\"", info);
        Assert.Contains("Board/Star1: [starCard]", info);
        Assert.Contains("Board/Star2: [notstar]", info);
        Assert.Contains("SoulStone: \"7/7\"", info);
        // The price of level 2; LevelUpCostsTheNextLevelsPrice takes 160 of the 1000 starting
        // coins.
        Assert.Contains("Upgrade/Price: \"160\"", info);
        Assert.DoesNotContain("Board/Lock:", info);

        Game.Click("Next");
        info = Game.Screen();
        Assert.Contains("Frame/Card: [ZeusCard]", info);
        Assert.Contains("InfoHeroes(Clone)/Board/Lock: [lockHero]", info);
        Assert.Contains("Board/Attack: \"30\"", info);
        Assert.DoesNotContain("Attack/Next", info);
        Assert.DoesNotContain("Skills", info);
        Game.Click("Back");
        // Back from Zeus goes to Alleria, then wraps to the last hero, Traxex.
        Game.Click("Back");
        Assert.Contains("Frame/Card: [TraxexCard]", Game.Screen());

        Game.Click("CloseInfo");
        Game.Wait(1f);
        Game.Click("CloseHeroes");
        Game.Wait(1f);
        string map = Game.Screen();
        Assert.DoesNotContain("InfoHeroes", map);
        Assert.DoesNotContain("SystemHeroes", map);
        Game.NoErrors();
    }

    [Fact]
    public void LevelUpCostsTheNextLevelsPrice()
    {
        Game.NewPlayer();
        GameManager.levelCastle = 10;
        OpenHeroes();
        Game.Click("Hero0");
        Game.Wait(1f);
        Game.Click("Upgrade");
        Assert.Equal(2, GameManager.levelHero[0]);
        Assert.Equal(1000 - 160, GameManager.totalCoin);
        string screen = Game.Screen();
        Assert.Contains("Board/Level: \"Lv: 2\"", screen);
        Assert.Contains("Board/Attack: \"49.5\"", screen);
        Assert.Contains("Board/Hero0/Level: \"2\"", screen);
        Assert.Contains("Coin: \"840\"", screen);
        Assert.Contains("Upgrade/Price: \"" + ReadDataController.ds.GetHeroRankAtLevel(3).Alleria + "\"", screen);
        Game.NoErrors();
    }

    [Fact]
    public void LevelUpRefusals()
    {
        Game.NewPlayer();
        GameManager.totalCoin = 0;
        GameManager.levelCastle = 5;
        // Alleria at 100 is maxed, Zeus at 0 locked, hero 2 at 5 equals the castle level, and hero
        // 3 at 3 lacks coins; Next steps through them in the order of the notices.
        GameManager.levelHero = new int[] { 100, 0, 5, 3, 0, 0, 0, 0, 0, 0, 0 };
        OpenHeroes();
        Game.Click("Hero0");
        Game.Wait(1f);
        Assert.Contains("Upgrade/Price: \"Max\"", Game.Screen());
        string[] notices = { "Max!", "Unlock this hero first!", "Upgrade your castle first!", "Not enough coins!" };
        for (int i = 0; i < notices.Length; i++)
        {
            Game.Click("Upgrade");
            Assert.Contains("Noti(Clone): \"" + notices[i] + "\"", Game.Screen());
            Game.Click("Next");
        }
        Assert.Equal(new int[] { 100, 0, 5, 3, 0, 0, 0, 0, 0, 0, 0 }, GameManager.levelHero);
        Assert.Equal(0, GameManager.totalCoin);
        Game.NoErrors();
    }

    [Fact]
    public void EvolveWithSoulStonesAndFiveStarsToDiamonds()
    {
        Game.NewPlayer();
        // Evolving to 2 stars costs 7 of these 10 stones, leaving 3 of the 14 the next star needs.
        GameManager.soulStone[0] = 10;
        GameManager.levelHero[1] = 1;
        GameManager.levelStarHero[1] = 5;
        GameManager.soulStone[1] = 12;
        OpenHeroes();
        Game.Click("Hero0");
        Game.Wait(1f);
        Game.Click("Evolve");
        Assert.Equal(2, GameManager.levelStarHero[0]);
        Assert.Equal(3, GameManager.soulStone[0]);
        string screen = Game.Screen();
        Assert.Contains("Board/Star2: [starCard]", screen);
        Assert.Contains("SoulStone: \"3/14\"", screen);
        Assert.Contains("Board/Frame: [cardframe2]", screen);
        Assert.Contains("Board/Hero0: [Herosbg2]", screen);

        Game.Click("Evolve");
        Assert.Equal(2, GameManager.levelStarHero[0]);
        Assert.Contains("Noti(Clone): \"Not enough soul stones!\"", Game.Screen());

        Game.Click("Next");
        Game.Click("Evolve");
        // A five-star hero's 12 stones turn into 120 diamonds on top of the starting 100.
        Assert.Equal(100 + 120, GameManager.totalDiamond);
        Assert.Equal(0, GameManager.soulStone[1]);
        Assert.Equal(5, GameManager.levelStarHero[1]);
        Assert.Contains("SoulStone: \"0\"", Game.Screen());
        Game.NoErrors();
    }

    [Fact]
    public void SkillsUnlockByStarsAndRiseWithCoinsUpToHalfTheLevel()
    {
        Game.NewPlayer();
        // UpSkill2 costs 240 of these 300, leaving 60; too few for UpSkill1.
        GameManager.totalCoin = 300;
        GameManager.levelHero[0] = 4;
        // Three stars unlock the second skill but not the third.
        GameManager.levelStarHero[0] = 3;
        OpenHeroes();
        Game.Click("Hero0");
        Game.Wait(1f);
        string attack = Line(Game.Screen(), "InfoHeroes(Clone)/Board/Attack");
        Game.Click("Skills");
        Game.Wait(1f);
        string screen = Game.Screen();
        Assert.Contains("UpgradeSkill(Clone)/Board/Skill2/Name: \"Purification\"", screen);
        Assert.DoesNotContain("Skill2/Lock", screen);
        Assert.Contains("UpgradeSkill(Clone)/Board/Skill3/Lock: [lockSkill]", screen);
        Assert.False(Player.Click("UpSkill3", 1));

        Game.Click("UpSkill2");
        // levelSkilHero's x holds the first skill's level and y the second's.
        Assert.Equal(2f, GameManager.levelSkilHero[0].y);
        Assert.Equal(60, GameManager.totalCoin);
        screen = Game.Screen();
        Assert.Contains("Skill2/Level: \"Lv: 2\"", screen);
        Assert.Contains("UpSkill2/Price: \"372\"", screen);
        Assert.NotEqual(attack, Line(screen, "InfoHeroes(Clone)/Board/Attack"));

        Game.Click("UpSkill1");
        Assert.Contains("Noti(Clone): \"Not enough coins!\"", Game.Screen());
        GameManager.totalCoin = 1000;
        Game.Click("UpSkill2");
        // At hero level 4 a skill stops at level 2, half the hero's level, even with coins to pay.
        Assert.Contains("Noti(Clone): \"Upgrade your hero first!\"", Game.Screen());
        Assert.Equal(1f, GameManager.levelSkilHero[0].x);
        Assert.Equal(2f, GameManager.levelSkilHero[0].y);
        Game.Click("CloseSkill");
        Game.Wait(1f);
        Assert.DoesNotContain("UpgradeSkill", Game.Screen());
        Game.NoErrors();
    }
}
