using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HeroesBattleTests
{
    // A player past the tutorial with this team at level 20 and these stars (the first hero wearing the item of this type).
    static void Team(int[] team, int stars, int item)
    {
        Game.NewPlayer();
        GameManager.Tutorial = 10;
        GameManager.levelCastle = 20;
        UIGamePlayController.isAuto = true;
        Game.Open("Menu");
        // All 11 heroes at level 20 with the same stars, not only the team.
        for (int i = 0; i < 11; i++) { GameManager.levelHero[i] = 20; GameManager.levelStarHero[i] = stars; }
        GameManager.allHeroBattle = team;
        // An item of -1 means no item is worn.
        if (item >= 0)
        {
            // The item is made with number 0 at level 5, and IDItem1 = 0 points the first hero's
            // first box at it.
            DataController.ItemBags.Add(ItemController.Create(0, item, 5, 1));
            DataController.GetListBagByIDHero(team[0]).IDItem1 = 0;
        }
    }

    // Stage 1: waits until the first goblin has come out, makes it hard to kill, then lets it walk `walk` seconds.
    static Spine.EnemyController Fight(float walk)
    {
        Game.Open("LoadingGamePlay");
        Game.Wait(8.2f);
        Spine.EnemyController goblin = GameManager.AllEnemy[0].GetComponent<Spine.EnemyController>();
        // One million HP keeps the goblin alive through every test; damage checks compare against
        // this number.
        goblin._maxHP = goblin.curHpEnemy = 1000000;
        Game.Wait(walk);
        return goblin;
    }

    static HeroesBattleGameplay Hero(int id)
    {
        foreach (GameObject go in Player.Objects())
        {
            HeroesBattleGameplay hero = go.GetComponent<HeroesBattleGameplay>();
            if (hero != null && hero.typeHeroes == id) return hero;
        }
        return null;
    }

    // The names of the Spine events of a hero's attacks and skills from now on.
    static List<string> Events(int id)
    {
        List<string> names = new List<string>();
        // Only events fired after this call are recorded.
        Hero(id).skeletonHeroes.state.Event += (entry, e) => names.Add(e.Data.Name);
        return names;
    }

    static BulletController Shot(string name)
    {
        // Polls for up to 100 × 0.05 = 5 s and returns null if no such bullet appears.
        for (int i = 0; i < 100; i++)
        {
            GameObject go = GameObject.Find(name + "(Clone)");
            if (go != null) return go.GetComponent<BulletController>();
            Game.Wait(0.05f);
        }
        return null;
    }

    [Fact]
    public void TheTeamStandsOnTheCastleAndShootsWhatComesInFrontAtItsOwnSpeed()
    {
        Team(new int[] { 0, 1, 5, 7 }, 1, -1);
        GameManager.levelTalent[8] = 2;
        Spine.EnemyController goblin = Fight(0);
        string screen = Game.Screen();
        foreach (string name in new string[] { "Alleria", "Zeus", "Panda", "CrystalMaiden" }) Assert.Contains("(Clone): [" + name + "]", screen);
        List<string> alleria = Events(0), zeus = Events(1);
        Game.Wait(2f);
        // With Fight(0) the goblin has just come out, so for 2 s nothing is in range and no attack
        // fires.
        Assert.Empty(alleria);
        Assert.Equal(1000000, goblin.curHpEnemy);
        Game.Wait(12f);
        Assert.True(goblin.curHpEnemy < 1000000);
        Assert.InRange(alleria.Count, 6, 9);
        Assert.InRange(zeus.Count, 4, 7);
        Assert.True(alleria.Count > zeus.Count);
        Assert.DoesNotContain("attack2", alleria);

        HeroBasics basics = ReadDataController.ds.GetHeroBasicsAtLevel(20);
        BulletController arrow = Shot("AlleriaBullet");
        float attack = basics.attack * 1.1f;
        // Each part is truncated separately: int(attack × 1.1) plus int(that attack × the talent-8
        // percent ÷ 100).
        Assert.Equal((int)attack + (int)(attack * GameManager.InfoTalent[8][2] / 100), arrow.damageBl);
        Assert.Equal(basics.critrate * 1.1f, arrow.maxCritRate, 3);
        Assert.Equal(basics.armorpenetration, arrow.percentArp, 3);
        Game.NoErrors();
    }

    [Fact]
    public void AtFiveStarsAHeroHitsHarderAndSometimesUsesAttack2()
    {
        Team(new int[] { 0, -1, -1, -1 }, 5, -1);
        Fight(4f);
        List<string> alleria = Events(0);
        Game.Wait(25f);
        Assert.Contains("attack2", alleria);
        Assert.True(alleria.FindAll(n => n == "attack").Count > alleria.FindAll(n => n == "attack2").Count);
        // At five stars: (attack + 1000) × 1.1 × friendattack of skill level 1 × 1.05, truncated
        // once.
        float attack = (ReadDataController.ds.GetHeroBasicsAtLevel(20).attack + 1000) * 1.1f * ReadDataController.ds.GetSkillBasicAtLevel(1).friendattack * 1.05f;
        Assert.Equal((int)attack, Shot("AlleriaBullet").damageBl);
        Game.NoErrors();
    }

    [Fact]
    public void ACardUsesItsHerosSkillWhenTheMPBarHoldsEnoughThenCoolsDown()
    {
        Team(new int[] { 1, 7, -1, 0 }, 1, -1);
        Spine.EnemyController goblin = Fight(0);
        Game.Click("Skill0");
        Assert.Equal(1, GameManager.progressMission[3]);
        // -1 + 440/660 ≈ -0.333 is the clip rect's x after one skill.
        Assert.Equal(-1 + 440 / 660f, Game.Find<UIGamePlayController>().clipMP.ClipRect.x, 3);
        Assert.Contains("Card0/Skill0/Cooldown/Count: \"23\"", Game.Screen());
        // Still cooling down, so the click is refused; Game.Click would fail the test here.
        Assert.False(Player.Click("Skill0", 1));
        Game.Wait(1f);
        Assert.Contains("ZeusSkill(Clone): [ZeusSkill]", Game.Screen());
        Assert.True(goblin.curHpEnemy < 1000000 && goblin.transform.position.x > 5f);

        Game.Click("Skill1");
        Game.Click("Skill3");
        Assert.Equal(2, GameManager.progressMission[3]);
        string screen = Game.Screen();
        // After two more skills the bar turns red; 0.3 s later the colour is gone.
        Assert.Matches("MP: \\[mpBar \\d+%\\] RGBA\\(1, 0, 0, 1\\)", screen);
        Assert.Contains("Card3/Skill3/Full: [cardFull]", screen);
        Game.Wait(0.3f);
        Assert.Matches("MP: \\[mpBar \\d+%\\]\n", Game.Screen());
        // With the 1 s and 0.3 s waited above, this passes the 23 s cooldown shown on Card0.
        Game.Wait(22f);
        Assert.Contains("Card0/Skill0/Full: [cardFull]", Game.Screen());
        Assert.True(Player.Click("Skill0", 1));
        Game.NoErrors();
    }

    [Fact]
    public void EachOfTheElevenSkillsDoesItsOwnThingEvenWhereAttacksDoNotReach()
    {
        string[] seen = { "AlleriaSkill", "ZeusSkill", "RexxarSkill", "MiranaNightshadeSkill", "YurneroSkill", "PandaSkill",
            "MissFortuneBullet", "CrystalMaidenSkill", "HPText", "DemonHunterSkill", "TraxexSkill" };
        // Each hero gets a new player, so mission progress and the goblin start afresh.
        for (int id = 0; id < 11; id++)
        {
            Team(new int[] { id, -1, -1, -1 }, 1, -1);
            Spine.EnemyController goblin = Fight(0);
            Game.Click("Skill0");
            Game.Wait(0.75f);
            Assert.Equal(1, GameManager.progressMission[3]);
            int heal = (int)(Game.Find<CastleController>().healthMaxHouse * ReadDataController.ds.GetSkillBasicAtLevel(1).addHp);
            // Hero 8's skill heals the castle by healthMaxHouse × addHp and shows the amount; it
            // is the one skill that leaves the goblin unhurt.
            Assert.Contains(seen[id] + "(Clone)" + (id == 8 ? ": \"+" + heal : ""), Game.Screen());
            Game.Wait(0.75f);
            Assert.Equal(id != 8, goblin.curHpEnemy < 1000000);
            Game.NoErrors();
        }
    }

    [Fact]
    public void SkillsStunSlowAndRepel()
    {
        Team(new int[] { 5, 9, 7, -1 }, 1, -1);
        Spine.EnemyController goblin = Fight(3f);
        Game.Click("Skill0");
        Game.Wait(1f);
        Assert.Equal(0, goblin.speed);
        Assert.Contains("Goblin(Clone)/EffSock(Clone): [effSock]", Game.Screen());
        float x = goblin.transform.position.x;
        Game.Click("Skill1");
        Game.Wait(1f);
        // Hero 9's skill pushes the goblin back 1 unit in x.
        Assert.Equal(x + 1f, goblin.transform.position.x, 2);
        Game.Click("Skill2");
        Game.Wait(1.2f);
        Assert.Equal(0, goblin.speed);
        Game.Wait(2f);
        // Slowed to half of the 0.45 base speed, then back to 0.45 after 1.5 s more.
        Assert.Equal(0.45f * 0.5f, goblin.speed, 3);
        Assert.DoesNotContain("EffSock", Game.Screen());
        Game.Wait(1.5f);
        Assert.Equal(0.45f, goblin.speed, 3);
        Game.NoErrors();
    }

    [Fact]
    public void ItemsOnTheHeadChangeTheBulletsAndAttack2()
    {
        Team(new int[] { 0, -1, -1, -1 }, 1, 2);
        Spine.EnemyController goblin = Fight(4f);
        Assert.Contains("Alleria(Clone)/ItemOnHead(Clone): [bingyan1]", Game.Screen());
        // Item type 2 replaces the arrows with BulletFreeze of type 14, which slows to half; no
        // AlleriaBullet is shot.
        Assert.Equal(14, Shot("BulletFreeze").type);
        Game.Wait(1f);
        Assert.Equal(0.45f * 0.5f, goblin.speed, 3);
        Assert.Null(GameObject.Find("AlleriaBullet(Clone)"));

        Team(new int[] { 0, -1, -1, -1 }, 5, 9);
        Fight(4f);
        Assert.Contains("ItemOnHead(Clone): [leishen1]", Game.Screen());
        List<string> alleria = Events(0);
        while (!alleria.Contains("attack2")) Game.Wait(0.1f);
        Assert.Contains("EffThunder(Clone): [EffThunder]", Game.Screen());

        // Heaven's Halberd: attack2 strikes five times harder, the next attack as before
        Team(new int[] { 0, -1, -1, -1 }, 5, 4);
        Fight(4f);
        int arrow = Shot("AlleriaBullet").damageBl;
        alleria = Events(0);
        while (!alleria.Contains("attack2")) Game.Wait(0.1f);
        Assert.True(Shot("AlleriaAttack2").damageBl > 4 * arrow);
        while (alleria.LastIndexOf("attack") < alleria.IndexOf("attack2")) Game.Wait(0.05f);
        // Arrows shot after attack2 keep the damage measured before it.
        foreach (GameObject go in Player.Objects())
            if (go.name == "AlleriaBullet(Clone)") Assert.Equal(arrow, go.GetComponent<BulletController>().damageBl);
        Game.NoErrors();
    }

    [Fact]
    public void ASheepComesBackAfterThreeSecondsWithItsHP()
    {
        Team(new int[] { 0, -1, -1, -1 }, 5, 6);
        Spine.EnemyController goblin = Fight(10f);
        GameObject sheep = null;
        // Searches for up to 600 × 0.1 = 60 s.
        for (int i = 0; i < 600 && sheep == null; i++)
        {
            Game.Wait(0.1f);
            sheep = GameObject.Find("Sheep(Clone)");
        }
        Spine.EnemyController asSheep = sheep.GetComponent<Spine.EnemyController>();
        Assert.Equal(goblin.curHpEnemy, asSheep.curHpEnemy);
        Assert.False(goblin.GetComponent<BoxCollider2D>().enabled);
        Assert.Contains(sheep, GameManager.AllEnemy);
        float hp = 0, time = Time.time;
        while (sheep != null)
        {
            hp = asSheep.curHpEnemy;
            // One frame at 60 fps, so hp ends as the sheep's last value before it turns back.
            Game.Wait(1 / 60f);
        }
        // Allows 3 s give or take the one-decimal precision.
        Assert.Equal(3f, Time.time - time, 1);
        Assert.True(hp < 1000000);
        Assert.Equal(hp, goblin.curHpEnemy);
        Assert.True(goblin.GetComponent<BoxCollider2D>().enabled);
        Game.NoErrors();
    }
}
