/*
 * Drives the map's shop screens through the Game helpers and checks what each purchase, refusal,
 * daily card, restore, video gift, double-gold press and rating button leaves in GameManager's
 * counters and on the rendered screen. Most tests start from Map, which sets up a player on the
 * map, and Buy, which opens a screen and presses its buttons. Store.approveForTests decides
 * whether a purchase is paid. xUnit calls Dispose after each test, so approvals and remembered
 * sales never carry into the next test.
 */
using System;
using UnityEngine;
using Xunit;

public class ShopTests : IDisposable
{
    // The store approves only inside a test, and forgets what it sold after it.
    public void Dispose() { Store.approveForTests = false; Store.Clear(); }

    // A player past the tutorial whose day is counted (no sign-in pops up), on the map.
    static void Map(int seed = 1)
    {
        // The seed is passed on to NewPlayer; the video gift test passes 1 and 2 to get both of
        // its rolled outcomes.
        Game.NewPlayer(seed);
        GameManager.Tutorial = 10;
        GameManager._saveDay = DateTime.Now.DayOfYear;
        GameManager.levelHero[4] = 1;
        Game.Open("SelectMap");
        // The 0.6 s wait, used after screen changes throughout these tests, lets the opened screen
        // settle before it is clicked or read.
        Game.Wait(0.6f);
    }

    /// <summary>
    /// Opens a shop screen by its map button and waits, then presses each named button with no wait
    /// between them; with no buttons it only opens the screen.
    /// </summary>
    static void Buy(string screen, params string[] buttons)
    {
        Game.Click(screen);
        Game.Wait(0.6f);
        foreach (string button in buttons) Game.Click(button);
    }

    [Fact]
    public void ShopSellsThreePacksOfCoinsAndOfDiamondsAndClosingSaves()
    {
        Map();
        Store.approveForTests = true;
        Buy("AddCoin", "Buy1", "Buy2", "Buy3");
        Assert.Contains("Board/Buy2: [128coinen]", Game.Screen());
        Game.Click("Close");
        Game.Wait(0.6f);
        Buy("AddDiamond", "Buy1", "Buy2", "Buy3");
        Assert.Contains("Board/Buy3: [328diamonden]", Game.Screen());
        // A new player starts with 1000 coins and 100 diamonds, as the unpaid test shows, so the
        // coin packs add 1500, 9000 and 20000 for 31500, and the diamond packs add 250, 1500 and
        // 3500 for 5350.
        Assert.Equal(1000 + 1500 + 9000 + 20000, GameManager.totalCoin);
        Assert.Equal(100 + 250 + 1500 + 3500, GameManager.totalDiamond);
        Assert.Contains("Coin: \"31500\"", Game.Screen());

        // This is set just before closing, so the value read back from PlayerPrefs shows that
        // closing the shop saves it.
        GameManager.totalStars = 7;
        Game.Click("Close");
        Game.Wait(0.6f);
        Assert.Null(Game.Find<SystemShopController>());
        Assert.Equal(7, PlayerPrefs.GetInt("totalStars"));
        Game.NoErrors();
    }

    [Fact]
    public void UnpaidPurchasesChangeNothing()
    {
        Map();
        // Approval is still off here, so the 20000-coin pack is reported as not paid and both
        // totals keep their starting 1000 and 100.
        Buy("AddCoin", "Buy3");
        Game.Wait(0.1f);
        Assert.Contains("20000coin: not paid", Game.Out.ToString());
        Assert.Equal(new object[] { 1000, 100 }, new object[] { GameManager.totalCoin, GameManager.totalDiamond });
        Assert.Contains("Coin: \"1000\"", Game.Screen());
        Game.NoErrors();
    }

    [Fact]
    public void MonthCardGivesItsDiamondsOnceADayFor30Days()
    {
        Map();
        int today = DateTime.Now.DayOfYear;
        Game.Click("MonthCard");
        Assert.Contains("NormalCard/Text: \"4.99$\"", Game.Screen());
        Store.approveForTests = true;
        Game.Click("NormalCard");
        Game.Click("FantasticCard");
        Assert.Contains("NormalCard/Text: \"Receive\"", Game.Screen());
        // The second press of each card collects its diamonds: the starting 100 plus 200 and 500
        // make 800.
        Game.Click("NormalCard");
        Game.Click("FantasticCard");
        Assert.Equal(100 + 200 + 500, GameManager.totalDiamond);
        string screen = Game.Screen();
        Assert.Contains("NormalCard: [yilingbut]", screen);
        Assert.Contains("FantasticCard/Text: \"Received\"", screen);
        // A third press on the same day is not taken, so the total stays at 800.
        Assert.False(Player.Click("NormalCard", 1));
        Assert.Equal(800, GameManager.totalDiamond);

        // The next day it gives again; 30 days after the purchase the card is over and shows its price.
        GameManager.countDayMonthCard[0] = today - 1;
        GameManager.MonthCardBonus[1] = today - 30;
        // Closing and reopening the card screen redraws both cards from the changed day values.
        Game.Click("Close");
        Game.Click("MonthCard");
        screen = Game.Screen();
        Assert.Contains("NormalCard/Text: \"Receive\"", screen);
        Assert.Contains("FantasticCard/Text: \"9.99$\"", screen);
        Game.NoErrors();
    }

    [Fact]
    public void BoughtPackIsHiddenInTheBattleSetupAndComesBackOnRestore()
    {
        Map();
        Store.approveForTests = true;
        Game.Click("stage1");
        Game.Wait(0.6f);
        Buy("PackMirana", "Buy");
        Game.Wait(0.1f);
        // Buying sets key_Pack[0] and gives hero 3 level 1 while key_Pack[1] stays 0; the pack
        // screen closes and only PackMirana leaves the battle setup.
        Assert.Equal(new object[] { 1, 1, 0 }, new object[] { GameManager.key_Pack[0], GameManager.levelHero[3], GameManager.key_Pack[1] });
        string screen = Game.Screen();
        Assert.DoesNotContain("PackMirana", screen);
        Assert.Contains("PackMiss", screen);
        Assert.Null(Game.Find<SystemPackController>());

        // A fresh install: restore gives back the owned package and its hero.
        Store.approveForTests = false;
        // Map makes a new player, but the store keeps the sale until Dispose clears it, so Restore
        // still returns the pack and hero 3 with approval off.
        Map();
        Assert.Equal(0, GameManager.levelHero[3]);
        Buy("AddCoin", "Restore");
        Assert.Equal(new object[] { 1, 1, 0 }, new object[] { GameManager.key_Pack[0], GameManager.levelHero[3], GameManager.key_Pack[1] });
        Assert.Contains("Restored purchases: 1", Game.Out.ToString());
        Game.NoErrors();
    }

    [Fact]
    public void VideoGiftGivesTheRolledSoulStonesOrDiamonds()
    {
        // Seeds 1 and 2 make BonusGift roll both 0 (soul stones) and 1 (diamonds); seen marks each
        // outcome, and the final assert needs both.
        int[] seeds = { 1, 2 };
        bool[] seen = new bool[2];
        foreach (int seed in seeds)
        {
            Map(seed);
            Assert.Contains("GiftVideo", Game.Screen());
            Buy("GiftVideo");
            string screen = Game.Screen();
            Assert.DoesNotContain("GiftVideo", screen);
            int soul = SystemGiftController.typeSoul;
            int stones = GameManager.soulStone[soul];
            if (GameManager.BonusGift == 0) Assert.Contains("BonusSoul: [" + GameManager.nameIconHr[soul] + "]", screen);
            else Assert.Contains("BonusDiamond: [diamondGift]", screen);
            Game.Click("Watch");
            Game.Wait(0.1f);
            Assert.Null(Game.Find<SystemGiftController>());
            // Watching adds 10 stones of the rolled hero, or raises diamonds from the starting 100
            // to 150.
            if (GameManager.BonusGift == 0) Assert.Equal(stones + 10, GameManager.soulStone[soul]);
            else Assert.Equal(150, GameManager.totalDiamond);
            seen[GameManager.BonusGift] = true;
            Game.NoErrors();
        }
        Assert.Equal(new bool[] { true, true }, seen);
    }

    [Fact]
    public void DoubleGoldOnTheWinScreenAddsTheStageCoinsAgain()
    {
        Game.NewPlayer();
        GameManager.Tutorial = 10;
        GameManager.stage = 0;
        GameManager.allHeroBattle = new int[] { -1, -1, -1, -1 };
        Game.Open("GamePlay");
        GameManager.coinInStage = 300;
        GameManager.totalCoin = 5000;
        Game.Find<UIGamePlayController>().WinStage();
        Game.Wait(3.5f);
        Assert.Contains("SystemWin(Clone)/Coin: \"300\"", Game.Screen());
        // Double adds the 300 stage coins again at once (5000 to 5300), while the shown amount
        // counts up: it has not reached 600 at 1.5 s and shows 600 by 3.1 s.
        Game.Click("Double");
        Assert.Equal(5300, GameManager.totalCoin);
        Game.Wait(1.5f);
        Assert.DoesNotContain("Coin: \"600\"", Game.Screen());
        Game.Wait(1.6f);
        string screen = Game.Screen();
        Assert.Contains("SystemWin(Clone)/Coin: \"600\"", screen);
        // Only the text after the buttons heading is checked, so this proves the Double button is
        // gone even if the word appears elsewhere.
        Assert.DoesNotContain("Double", screen.Substring(screen.IndexOf("buttons:")));
        Game.NoErrors();
    }

    [Fact]
    public void RatingSetsRateAndGiftCodeOpensItsPage()
    {
        Map();
        Game.Click("Rate");
        Assert.Equal(1, GameManager.rate);
        Game.Click("GiftCode");
        Assert.Contains("[rate] the store's rating page opens", Game.Out.ToString());
        Assert.Contains("[url] fb://page/100000000000001", Game.Out.ToString());
        Game.NoErrors();
    }
}
