using UnityEngine;
using Xunit;

public class BattleTests
{
    // A player past the tutorial on the map with stages up to `keyStage` open and, unless a test picks, no hero in the
    // team (the heroes' battle prefabs are another part's).
    static void Map(int keyStage)
    {
        // A new player comes first because the static fields set below would otherwise be reset by
        // it.
        Game.NewPlayer();
        GameManager.Tutorial = 10;
        GameManager.key_stage = keyStage;
        UIGamePlayController.isAuto = true;
        Game.Open("Menu");
        Game.Click("Start");
        Game.Wait(3f);
        // Set after the map has loaded; -1 marks an empty team slot, as the unpick in the team
        // test shows.
        GameManager.allHeroBattle = new int[] { -1, -1, -1, -1 };
    }

    static void Battle(int stage)
    {
        Map(stage);
        // Stage buttons are named from one ("stage1" for stage 0), so stage n is clicked as
        // "stage" + (n + 1).
        Game.Click("stage" + (stage + 1));
        Game.Click("Start");
        Game.Wait(3f);
    }

    [Fact]
    public void TeamPicksUpToFourUnlockedHeroesUnpicksAndStarts()
    {
        Map(0);
        GameManager.allHeroBattle = new int[] { 0, -1, -1, -1 };
        // Heroes 1 to 4 get level 1 so they can be picked; hero 5 keeps its level and stays
        // locked.
        for (int i = 1; i < 5; i++) GameManager.levelHero[i] = 1;
        AudioSource.played.Clear();
        Game.Click("stage1");
        Assert.Contains("Slot0/Icon: [AlleriaHead]", Game.Screen());
        for (int i = 1; i < 5; i++) Game.Click("Hero" + i);
        Assert.Equal(new int[] { 0, 1, 2, 3 }, GameManager.allHeroBattle);
        Assert.Contains("VoiceZeus", AudioSource.played);
        // With four slots full and hero 5 locked, the click must be refused.
        Assert.False(Player.Click("Hero5", 1));
        // Clicking a slot empties it, and clicking a picked hero unpicks it, so heroes 1 and 2
        // leave and slots 1 and 2 become -1.
        Game.Click("Slot1");
        Game.Click("Hero2");
        Assert.Equal(new int[] { 0, -1, -1, 3 }, GameManager.allHeroBattle);
        string screen = Game.Screen();
        Assert.Contains("Hero3/Tick: [tick]", screen);
        Assert.DoesNotContain("Hero1/Tick", screen);
        Assert.Contains("Slot3/Icon: [MiranaNightshadeHead]", screen);
        Assert.DoesNotContain("Slot1", screen);
        Game.Click("Start");
        Game.Wait(0.3f);
        Assert.Contains("[scene] LoadingGamePlay", Game.Out.ToString());
        Game.NoErrors();
    }

    [Fact]
    public void LoadingAddsTheItemsOfTheTeamsBags()
    {
        Map(0);
        GameManager.allHeroBattle = new int[] { 0, -1, -1, -1 };
        DataController.ItemBags.Add(ItemController.Create(0, 0, 5, 1));
        DataController.ItemBags.Add(ItemController.Create(1, 9, 5, 1));
        DataController.GetListBagByIDHero(0).IDItem1 = 0;
        DataController.GetListBagByIDHero(0).IDItem2 = 1;
        // The stats below are each expected at 0.825 times the level-5 equipment value, the same
        // factor for defense, health and attack.
        GameManager.levelTalent[3] = 2;
        Game.Open("LoadingGamePlay");
        EquipmentBase item = ReadDataController.ds.GetEquipmentBaseAtLevel(5);
        Assert.Equal(item.defense * 0.825f, GameManager.DefCastle, 3);
        Assert.Equal(item.addHp * 0.825f, GameManager.HPCastle, 3);
        Assert.Equal(item.attack * 0.825f, GameManager.AtkCastle, 3);
        Assert.Equal(item.attack * 0.825f, GameManager.AtkHeroes[0], 3);
        Game.Wait(1f);
        // One second into loading, the bar's clip has already moved past -0.6.
        Assert.True(Game.Find<LoadingController>().clipBar.ClipRect.x > -0.6f);
        Game.Wait(2f);
        TownGrade castle = ReadDataController.ds.GetTownGradeAtLevel(1);
        // The castle adds its level-1 grade to the bonuses computed during loading; the casts
        // match the integer fields.
        Assert.Equal((int)(castle.maxhp + GameManager.HPCastle), Game.Find<CastleController>().healthMaxHouse);
        Assert.Equal((int)(castle.attack + GameManager.AtkCastle), Game.Find<CrossbowController>().damageCrossbow);
        Assert.Equal(0.9f, Game.Find<CrossbowController>().timeAttack, 3);
        Game.NoErrors();
    }

    [Fact]
    public void TheWaveComesOnTimeWalksInAndIsShotWithDropsFlyingToTheCounters()
    {
        Battle(0);
        string screen = Game.Screen();
        // Three enemies are listed before any appears, and the start panel is absent because no
        // totem panel is shown on stage 0.
        Assert.Contains("Enemies: \"3\"", screen);
        Assert.DoesNotContain("SystemStart", screen);
        Game.Wait(4.5f);
        Assert.Empty(GameManager.AllEnemy);
        Game.Wait(1f);
        // The first enemy arrives between 4.5 and 5.5 seconds, and the counter drops to 2 as it
        // spawns.
        Assert.Single(GameManager.AllEnemy);
        Assert.Contains("Enemies: \"2\"", Game.Screen());
        Transform goblin = GameManager.AllEnemy[0].transform;
        float x = goblin.position.x;
        Game.Wait(3f);
        // Moving more than one unit toward lower x in three seconds shows the enemy walking toward
        // the castle.
        Assert.True(goblin.position.x < x - 1f);
        Game.Wait(2.5f);
        Spine.EnemyController enemy = goblin.GetComponent<Spine.EnemyController>();
        Assert.True(enemy.curHpEnemy < enemy._maxHP);
        Game.Wait(2.5f);
        Assert.True(goblin == null);
        Assert.Equal(1, GameManager.progressMission[2]);
        Assert.Equal(7, GameManager.coinInStage);
        // The drop adds 7 coins to the stage counter and to a total that begins at 1000 for a new
        // player.
        Assert.Equal(1007, GameManager.totalCoin);
        Assert.Contains("Coin: \"7\"", Game.Screen());
        Game.NoErrors();
    }

    [Fact]
    public void WinningAStageShowsTheStarsAndRewardsUnlocksTheNextAndSaves()
    {
        Battle(0);
        GameManager.levelTalent[12] = 1;
        Game.Click("Speed");
        Game.Wait(16f);
        string screen = Game.Screen();
        Assert.Contains("SystemWin(Clone)/Star3: [starwin]", screen);
        // The bonus is integer math: with 7 coins, 7 * 10 / 100 is 0, so the text would read
        // "(+0)".
        Assert.Contains("SystemWin(Clone)/CoinBonus: \"(+" + GameManager.coinInStage * 10 / 100 + ")\"", screen);
        Assert.Contains("SystemWin(Clone)/Coin: \"" + GameManager.coinInStage + "\"", screen);
        Assert.Contains("SystemWin(Clone)/Diamond: \"" + (20 + GameManager.diamondInStage) + "\"", screen);
        Assert.Equal(1, GameManager.key_stage);
        Assert.Equal(3, GameManager.key_star[0]);
        Assert.Equal(3, GameManager.totalStars);
        // A new player has 100 diamonds; a first clear adds 20 plus what dropped in the stage.
        Assert.Equal(120 + GameManager.diamondInStage, GameManager.totalDiamond);
        Assert.Equal(1, PlayerPrefs.GetInt("key_stage"));
        Game.Click("Next");
        Game.Wait(3f);
        Assert.Equal(1, GameManager.stage);
        Assert.Contains("Enemies: \"" + ReadDataController.ds.GetWave(2).Length + "\"", Game.Screen());
        Game.NoErrors();
    }

    [Fact]
    public void FromStageEightTheChosenTotemApplies()
    {
        Battle(7);
        Assert.Contains("SystemStart(Clone)/Level: \"Lv:1\"", Game.Screen());
        // Read before a totem is chosen, so the later assert can compare against the base damage.
        int damage = Game.Find<CrossbowController>().damageCrossbow;
        while (GameManager.idTotem != 3) Game.Click("Change");
        // Clicking Change cycles idTotem; totem 3 is shown by its name.
        Assert.Contains("SystemStart(Clone)/Name: \"Flametongue\"", Game.Screen());
        Game.Wait(6f);
        Assert.Empty(GameManager.AllEnemy);
        Game.Click("Attack");
        // Integer math: with damage 40 and a totem value of 15, the result is 40 + 600 / 100 = 46.
        Assert.Equal(damage + damage * GameManager.InfoTotem[3][0] / 100, Game.Find<CrossbowController>().damageCrossbow);
        Game.Wait(7f);
        Assert.NotEmpty(GameManager.AllEnemy);
        Game.NoErrors();
    }

    [Fact]
    public void TheWrathTotemRaisesTheCrossbowsCritAndArmorPenetration()
    {
        Battle(7);
        CrossbowController bow = Game.Find<CrossbowController>();
        float crit = bow.critRate, armor = bow.armorPene;
        while (GameManager.idTotem != 5) Game.Click("Change");
        Game.Click("Attack");
        // Both stats rise by the same first value of totem 5.
        Assert.Equal(crit + GameManager.InfoTotem[5][0], bow.critRate);
        Assert.Equal(armor + GameManager.InfoTotem[5][0], bow.armorPene);
    }

    [Fact]
    public void TheCastleFallsToStage120AndTheLoseScreenShowsWhatWasGathered()
    {
        Battle(119);
        GameManager.levelTalent[15] = 5;
        // The diamond count is set by hand because no diamonds drop on stage 120, giving the bonus
        // a known base.
        GameManager.diamondInStage = 40;   // no diamond drops on this stage
        int diamonds = GameManager.totalDiamond;
        Game.Click("Attack");
        Game.Click("Speed");
        Game.Wait(17f);
        string screen = Game.Screen();
        Assert.Contains("SystemLose(Clone)/Coin: \"" + GameManager.coinInStage + "\"", screen);
        // The bonus takes entry 5 of talent 15's row, matching the level set above; with an entry
        // of 20 it is 40 * 20 / 100 = 8.
        int bonus = 40 * GameManager.InfoTalent[15][5] / 100;
        Assert.Contains("SystemLose(Clone)/DiamondBonus: \"(+" + bonus + ")\"", screen);
        Assert.Equal(diamonds + bonus, GameManager.totalDiamond);
        Assert.Contains("Replay", screen);
        Assert.Equal(0, Game.Find<CastleController>().checkStar());
        // A lost stage records zero stars for stage index 119.
        Assert.Equal(0, GameManager.key_star[119]);
        Game.Click("Home");
        Game.Wait(3f);
        Assert.Contains("---- SelectMap ----", Game.Screen());
        Game.NoErrors();
    }

    [Fact]
    public void PauseSpeedAutoAimAndCameraDrag()
    {
        Battle(0);
        Game.Click("Pause");
        float time = Time.time;
        Game.Wait(1f);
        // While paused, game time does not advance.
        Assert.Equal(time, Time.time);
        Game.Click("Sound");
        Assert.Equal(0, GameManager.key_sound);
        Assert.Contains("SystemPause(Clone)/Sound: [soundnot]", Game.Screen());
        Game.Click("Sound");
        Game.Click("Continue");
        Assert.Equal(1f, Time.timeScale);
        Game.Click("Speed");
        Assert.Equal(2f, Time.timeScale);
        Assert.Contains("Speed: [X2en]", Game.Screen());
        Game.Click("Speed");
        Assert.Equal(1f, Time.timeScale);

        Game.Click("Auto");
        Assert.False(UIGamePlayController.isAuto);
        Assert.Contains("Auto: [AutoOff]", Game.Screen());
        // Auto-aim is off, so the crossbow follows the held touch; after release the arrow heads
        // right and down.
        Player.Command(new string[] { "touch", "890", "260" });
        Game.Wait(1.5f);
        Player.Command(new string[] { "release" });
        Rigidbody2D arrow = GameObject.Find("Arrow(Clone)").GetComponent<Rigidbody2D>();
        Assert.True(arrow.velocity.x > 0 && arrow.velocity.y < 0);
        // Precision 0 compares after rounding both values to whole degrees.
        Assert.Equal(353.5f, Game.Find<CrossbowController>().transform.eulerAngles.z, 0);

        Player.Command(new string[] { "touch", "640", "650" });
        // A 240-pixel drag to the left moves the camera right to about 1.9; after release it
        // settles at about -0.5.
        Player.Command(new string[] { "touch", "400", "650" });
        Assert.Equal(1.9f, Camera.main.transform.position.x, 1);
        Player.Command(new string[] { "release" });
        Game.Wait(1f);
        Assert.Equal(-0.5f, Camera.main.transform.position.x, 1);

        Game.Click("Auto");
        Game.Click("Pause");
        // Replay from the pause panel reloads the battle through the loading scene.
        Game.Click("Replay");
        Game.Wait(0.3f);
        Assert.Contains("[scene] LoadingGamePlay", Game.Out.ToString());
        Game.NoErrors();
    }

    [Fact]
    public void TheGoblinMineIsPlayedToItsWin()
    {
        Map(10);
        GameManager.levelCastle = 70;
        Game.Click("GoblinMine");
        Game.Wait(3f);
        // The mine brings 15 enemies whatever the unlocked stage; castle level 70 gives the
        // crossbow enough power to clear them.
        Assert.Contains("Enemies: \"15\"", Game.Screen());
        Game.Click("Speed");
        Game.Wait(30f);
        string screen = Game.Screen();
        Assert.Contains("SystemWin", screen);
        Assert.DoesNotContain("Replay", screen);
        Assert.DoesNotContain("Next", screen);
        // A mine win shows neither Replay nor Next and counts one mine run.
        Assert.Equal(1, GameManager.countGolbin);
        Game.NoErrors();
    }

    [Fact]
    public void ADragonStageIsPlayedToItsLoseWithoutReplay()
    {
        Map(30);
        GameManager.isDragon = true;
        GameManager.stage = 0;
        Game.Open("LoadingGamePlay");
        Game.Wait(3f);
        Game.Click("Speed");
        Game.Click("Auto");
        Player.Command(new string[] { "touch", "440", "470" });
        Player.Command(new string[] { "release" });
        bool shot = false;
        // 1500 single frames, checking after each so an enemy shot that exists only briefly is
        // still seen.
        for (int i = 0; i < 25 * 60; i++)
        {
            Player.Frame();
            shot = shot || GameObject.Find("EnemyShot(Clone)") != null;
        }
        Assert.True(shot);
        string screen = Game.Screen();
        Assert.Contains("SystemLose", screen);
        Assert.DoesNotContain("Replay", screen);
        // Auto was turned off above; it is static, so it is put back before leaving the battle.
        UIGamePlayController.isAuto = true;
        Game.Click("Home");
        Game.Wait(3f);
        Assert.False(GameManager.isDragon);
        // Losing a dragon stage clears the dragon flag on the way home and leaves the dragon
        // progress at 0.
        Assert.Equal(0, GameManager.key_stageDragon);
        Game.NoErrors();
    }

    [Fact]
    public void ArrowsPerShotGrowWithTheCastleLevel()
    {
        Map(0);
        UIGamePlayController.isAuto = false;
        // Each of these castle levels is expected to add one arrow per shot, from one at level 1
        // to five at level 70.
        int[] levels = { 1, 10, 25, 45, 70 };
        for (int i = 0; i < 5; i++)
        {
            GameManager.levelCastle = levels[i];
            Game.Open("GamePlay");
            Game.Wait(1.4f);
            Assert.Equal(i + 1, Count("Arrow(Clone)"));
        }
        // isAuto is static, so the test puts back the value Map sets.
        UIGamePlayController.isAuto = true;
    }

    static int Count(string name)
    {
        int n = 0;
        // Counts by exact name, so each arrow counts once.
        foreach (GameObject go in Player.Objects()) if (go.name == name) n++;
        return n;
    }

    [Fact]
    public void DamageCritDodgeAndStarRules()
    {
        Map(0);
        Game.Open("GamePlay");
        Game.Wait(5.8f);
        Spine.EnemyController goblin = GameManager.AllEnemy[0].GetComponent<Spine.EnemyController>();
        // damage x1.1..1.3, crit x1.5, less armor: d / (1 + 0.7 armor / d); the goblin's armor is 1
        goblin.get_hit(10, false, 0, 0);
        // The asserts treat 35 as the goblin's health; 10 * 1.1 = 11 gives 11 / (1 + 0.7 / 11) ≈
        // 10.3 and 10 * 1.3 = 13 gives ≈ 12.3, so the first loss is 10 to 12.
        Assert.InRange(35 - goblin.curHpEnemy, 10, 12);
        goblin.get_hit(10, true, 0, 0);
        // Health is not reset, so this range is the total of both hits, the crit one being 1.5
        // times larger.
        Assert.InRange(35 - goblin.curHpEnemy, 25, 30);

        CastleController castle = Game.Find<CastleController>();
        castle.get_hit(50);
        Assert.Equal(3, castle.checkStar());
        castle.get_hit(10);
        // Damage adds up: 50 keeps three stars and 60 drops to two, so the first star falls
        // between those totals.
        Assert.Equal(2, castle.checkStar());
        Assert.Contains("Star3: [starlose]", Game.Screen());
        GameManager.DodgeCastle = 100;
        float bar = castle.clipHealthHouse.ClipRect.x;
        // With a dodge of 100 the hit is ignored: stars and health bar stay as they were.
        castle.get_hit(1000);
        Assert.Equal(2, castle.checkStar());
        Assert.Equal(bar, castle.clipHealthHouse.ClipRect.x);   // a dodged hit leaves the bar
        GameManager.DodgeCastle = 0;
        castle.get_hit(240);
        Assert.Equal(2, castle.checkStar());
        castle.get_hit(1);
        // The total reaches 300 with two stars and 301 with one, pinning the second star's
        // threshold.
        Assert.Equal(1, castle.checkStar());
    }

    [Fact]
    public void OnlyAFirstClearUnlocksAndGivesDiamondsAndStarsOnlyRise()
    {
        Map(6);
        GameManager.key_star[4] = 2;
        GameManager.totalStars = 2;
        GameManager.stage = 4;
        Game.Open("GamePlay");
        // 400 damage lowers this win's stars, checking that a replay never lowers the stored two.
        Game.Find<CastleController>().get_hit(400);
        Game.Find<UIGamePlayController>().WinStage();
        Game.Wait(3.2f);
        // Stage 4 is below key_stage 6, so the win is a replay: no unlock, no star change and no
        // diamonds.
        Assert.Equal(6, GameManager.key_stage);
        Assert.Equal(2, GameManager.key_star[4]);
        Assert.Equal(2, GameManager.totalStars);
        Assert.Equal(100, GameManager.totalDiamond);

        GameManager.stage = 6;
        Game.Open("GamePlay");
        Game.Find<UIGamePlayController>().WinStage();
        Game.Wait(3.2f);
        Assert.Equal(7, GameManager.key_stage);
        Assert.Equal(3, GameManager.key_star[6]);
        Assert.Equal(5, GameManager.totalStars);
        // Stage 6 equals key_stage, so it is a first clear: key_stage becomes 7, three stars bring
        // the total to 2 + 3 = 5, and 20 diamonds are added to 100.
        Assert.Equal(120, GameManager.totalDiamond);
        Assert.Contains("SystemWin(Clone)/Diamond: \"20\"", Game.Screen());
    }
}
