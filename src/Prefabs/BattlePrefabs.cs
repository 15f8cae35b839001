/*
 * Builds the battle's objects in code and binds each one to a resource path, so that a load by
 * that path can return an object assembled here. Register must run before any of those paths is
 * loaded. It passes one builder method per path, and the builders nest further prefabs through
 * Build.Prefab, each under its own path: bullets, hit sparks, drops and floating texts. Each
 * screen builder puts its controller on a parentless root, creates the children and stores them in
 * the controller's fields, so the controller gets ready references. Bullet and FloatingText are
 * public because the hero prefabs reuse them.
 */
using UnityEngine;
using Spine.Unity;
using Spine.Unity.Modules;

// The prefabs of the battle: SelectMap/systemBattle, the GamePlay scene's prefabs, enemies, drops.
public static class BattlePrefabs
{
    // The kinds whose attack is a shot (EnemyController.ActiveSkill): their prefab carries bulletEnemy.
    static readonly EnemyType[] ranged = { EnemyType.Phuthuy, EnemyType.Madao, EnemyType.Caefo, EnemyType.OpenShell,
        EnemyType.FireShell, EnemyType.Lieutruong, EnemyType.Phap, EnemyType.Shanding, EnemyType.Jiaoying, EnemyType.Napbom,
        EnemyType.GoblinBomber, EnemyType.GoblinBomberElite };

    public static void Register()
    {
        // The builders are passed as methods, not called, so no screen is assembled at this point.
        Resources.Register("SelectMap/systemBattle", SystemBattle);
        Resources.Register("UIGamePlay/ArmBase", ArmBase);
        Resources.Register("UIGamePlay/systemStart", SystemStart);
        Resources.Register("UIGamePlay/systemPause", SystemPause);
        Resources.Register("UIGamePlay/systemWin", SystemWin);
        Resources.Register("UIGamePlay/systemLose", SystemLose);
        // The enemy paths are the numbers 0 to 28, and Enemy casts each one to EnemyType; a value
        // with no named member gets its number as the object's name.
        for (int i = 0; i < 29; i++)
        {
            // This copy is needed because a for loop shares one variable across all iterations, so
            // lambdas that captured i directly would all see 29 after the loop.
            int type = i;
            Resources.Register("Enemy/" + i, () => Enemy(type));
        }
        // Sheep can also be reached by name, through the same builder and its enum value.
        Resources.Register("Enemy/sheep", () => Enemy((int)EnemyType.Sheep));
        Resources.Register("isBoss", () => Build.Sprite("isBoss", null, "isBoss").gameObject);
        Resources.Register("Effect/EffSock", () => Build.Sprite("EffSock", null, "effSock").gameObject);
        // Item and Soul take a show flag: 0 and 1 build the same shape under two paths and differ
        // only in typeItemDrop.
        Resources.Register("ItemDrop", () => Item(0));
        Resources.Register("ItemDropShow", () => Item(1));
        Resources.Register("SoulHeroDrop", () => Soul(0));
        Resources.Register("SoulHeroDropShow", () => Soul(1));
    }

    // The team before a stage: 11 heroes to pick (HeroN), the 4 picked (SlotN), the packs, start and close.
    static GameObject SystemBattle()
    {
        GameObject go = Build.Obj("SystemBattle", null);
        SystemBattleController system = go.AddComponent<SystemBattleController>();
        system.board = Build.Obj("Board", go.transform);
        Transform board = system.board.transform;
        // imageTickUnit is indexed by hero id, the same index that each HeroN button sends.
        system.imageTickUnit = new GameObject[11];
        for (int i = 0; i < 11; i++)
        {
            // The heroes sit in a six-column grid with x = -5 + 2·(i % 6), at y 1.8 for heroes 0–5
            // and 0.2 for the rest. Hero 7 lands at (-3, 0.2) and hero 10 at (3, 0.2), so the last
            // cell of the second row stays empty.
            GameObject hero = Build.Button("Hero" + i, board, go, "OnclickPickHero", i, -5f + (i % 6) * 2f, i < 6 ? 1.8f : 0.2f);
            HeroesCardController card = hero.AddComponent<HeroesCardController>();
            card.idCard = i;
            // The frame sprite is added to the button object itself, while the icon, lock, stars
            // and tick are its children.
            card.spriteFrame = hero.AddComponent<tk2dSprite>();
            card.boxHero = hero.GetComponent<BoxCollider>();
            Build.Sprite("Icon", hero.transform, GameManager.nameIconHr[i]);
            card.imgLock = Build.Sprite("Lock", hero.transform, "lockHero").gameObject;
            card.stars = new tk2dSprite[5];
            // The five stars are spaced 0.3 apart, from x -0.6 to 0.6 below the icon, and start
            // with an empty sprite name.
            for (int s = 0; s < 5; s++) card.stars[s] = Build.Sprite("Star" + (s + 1), hero.transform, "", -0.6f + s * 0.3f, -0.7f);
            system.imageTickUnit[i] = Build.Sprite("Tick", hero.transform, "tick", 0.6f, 0.6f).gameObject;
            system.imageTickUnit[i].SetActive(false);
        }
        system.UnitSelected = new GameObject[4];
        // The four team slots sit at x -3, -1.5, 0 and 1.5, each sends its slot index, and all
        // start hidden.
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = Build.Button("Slot" + i, board, go, "OnclickHeroesSelected", i, -3f + i * 1.5f, -1.6f);
            HeroesSelectedController selected = slot.AddComponent<HeroesSelectedController>();
            selected.idBattle = i;
            selected.spriteFrame = slot.AddComponent<tk2dSprite>();
            selected.spriteHero = Build.Sprite("Icon", slot.transform, "");
            selected.textMeshlevel = Build.Text("Level", slot.transform, "", 0, -0.6f);
            slot.SetActive(false);
            system.UnitSelected[i] = slot;
        }
        // The pack, start and close buttons send -1 where the hero and slot buttons send an index.
        system.Packs = new GameObject[] { Build.Button("PackMirana", board, go, "OnclickPackMirana", -1, 4f, -1.2f),
            Build.Button("PackMiss", board, go, "OnclickPackMiss", -1, 4f, -2.2f) };
        // Find runs after the hero loop, so Hero0 and Hero1 already exist under the board; running
        // it earlier would leave both points null.
        system.pointHeroWin = board.Find("Hero0");
        system.pointHeroZeus = board.Find("Hero1");
        system.pointBattle = Build.Button("Start", board, go, "OnclickStart", -1, 0, -2.8f).transform;
        // Only the close button's collider is kept.
        system.btnclose = Build.Button("CloseBattle", board, go, "OnclickClose", -1, 6f, 3f).GetComponent<BoxCollider>();
        return go;
    }

    // The crossbow on the castle: its base, the bow (skeleton: idle, attack) and the point it aims from.
    static GameObject ArmBase()
    {
        GameObject go = Build.Obj("ArmBase", null);
        // The controller lives on the child Bow, while the base sprite is added to the root, so
        // the base and the bow are separate objects.
        CrossbowController bow = Build.Add<CrossbowController>("Bow", go.transform);
        bow.spriteBaseArm = go.AddComponent<tk2dSprite>();
        bow.skeleton = Skeleton(bow.gameObject, "attack", 0.5f);
        bow.pointAttack = Build.Obj("PointAttack", bow.transform).transform;
        // The arrow is bullet type 0 and is built under its own path.
        bow.bulletPrefab = Build.Prefab("Bullet/Arrow", () => Bullet("Arrow", 0));
        return go;
    }

    // A bullet: BulletController of a type (0 the crossbow's arrow, 40 an enemy's shot), flown by forces, a trigger box.
    public static GameObject Bullet(string name, int type)
    {
        GameObject go = Build.Sprite(name, null, name).gameObject;
        go.layer = LayerMask.NameToLayer("Bullet");
        go.AddComponent<BulletController>().type = type;
        // With gravity off, a shot keeps its line instead of falling.
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.3f, 0.3f);
        // A trigger box reports overlaps without a physical push; the hit area is 0.3 units
        // square.
        box.isTrigger = true;
        return go;
    }

    // A skeleton that lasts `seconds` for the named animation (others 1 s).
    static SkeletonAnimation Skeleton(GameObject go, string anim, float seconds)
    {
        SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
        // Each call creates a new data asset, so the durations set for one skeleton are not shared
        // with another.
        skeleton.skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        skeleton.skeletonDataAsset.SetDuration(anim, seconds);
        return skeleton;
    }

    // An enemy walking left on lanes: skeleton (run, stand, attack), body, HP bar, drops, floating texts.
    static GameObject Enemy(int type)
    {
        // The object's name is the enum member's name, for example the kind's name rather than its
        // number.
        GameObject go = Build.Obj(((EnemyType)type).ToString(), null);
        go.tag = "Enemy";
        go.layer = LayerMask.NameToLayer("Enemy");
        // The return value is not kept because the skeleton sits on the same object as the
        // controller.
        Skeleton(go, "attack", 0.5f);
        Spine.EnemyController enemy = go.AddComponent<Spine.EnemyController>();
        enemy.typeOfEnemy = type;
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        // The box is 0.6 wide and 1 tall, offset 0.5 up, so it spans y 0 to 1 above the object's
        // origin; the HP bar at 1.2 sits just above it.
        box.size = new Vector2(0.6f, 1f);
        box.offset = new Vector2(0, 0.5f);
        go.AddComponent<ExplosionRagdoll2D>();
        // The attack point is at (-0.3, 0.3), on the side the enemy walks toward.
        enemy.attack = Build.Obj("Attack", go.transform, -0.3f, 0.3f).transform;
        enemy.barHp = Build.Obj("HP", go.transform, 0, 1.2f);
        enemy.clipHealthEnemy = Build.Clipped("Bar", enemy.barHp.transform, "hpEnemy");
        enemy.EffHit = Build.Prefab("Effect/EffHit", EffHit);
        // The drop types 0, 1 and 2 follow Drop's numbering for coin, diamond and MP.
        enemy.coin = Build.Prefab("Drop/Coin", () => Drop("Coin", 0));
        enemy.diamond = Build.Prefab("Drop/Diamond", () => Drop("Diamond", 1));
        enemy.energy = Build.Prefab("Drop/MP", () => Drop("MP", 2));
        // The damage text uses type 1 ("-N"), while the coin and diamond texts use type 0.
        enemy.Blood = Build.Prefab("Text/Damage", () => FloatingText("Damage", 1));
        enemy.textCoin = Build.Prefab("Text/Coin", () => FloatingText("CoinText", 0));
        enemy.textDiamond = Build.Prefab("Text/Diamond", () => FloatingText("DiamondText", 0));
        // Only the kinds listed in ranged get a shot prefab. IndexOf returns -1 for every other
        // kind, and their bulletEnemy is left as it was. All ranged kinds share the path
        // "Bullet/Enemy" with bullet type 40.
        if (System.Array.IndexOf(ranged, (EnemyType)type) >= 0)
            enemy.bulletEnemy = Build.Prefab("Bullet/Enemy", () => Bullet("EnemyShot", 40));
        return go;
    }

    // The spark of a hit: it goes when its animation completes.
    static GameObject EffHit()
    {
        GameObject go = Build.Obj("EffHit", null);
        CompleteSkeletonAnim effect = go.AddComponent<CompleteSkeletonAnim>();
        // The 0.3 s duration is set on "hit", and the next line makes "hit" the animation that
        // plays.
        effect.skeleton = Skeleton(go, "hit", 0.3f);
        effect.skeleton.AnimationName = "hit";
        return go;
    }

    // A coin (0), diamond (1) or MP (2) that flies to its counter.
    static GameObject Drop(string name, int type)
    {
        // The sprite name is the lower-cased name, so "MP" becomes "mp".
        GameObject go = Build.Sprite(name, null, name.ToLower()).gameObject;
        go.AddComponent<AllDropController>().type = type;
        return go;
    }

    // A number that rises and goes: "+N" (type 0) or "-N" (type 1).
    public static GameObject FloatingText(string name, int type)
    {
        GameObject go = Build.Obj(name, null);
        TextMeshController text = go.AddComponent<TextMeshController>();
        text.type = type;
        text.textMesh = go.AddComponent<tk2dTextMesh>();
        return go;
    }

    // An item dropped in battle (show 0: it goes into the bag) or shown on the result screen (show 1).
    static GameObject Item(int show)
    {
        GameObject go = Build.Obj("ItemDrop", null);
        ItemDrop item = go.AddComponent<ItemDrop>();
        item.typeItemDrop = show;
        item.spriteBG = go.AddComponent<tk2dSprite>();
        item.spriteItem = Build.Sprite("Item", go.transform, "");
        return go;
    }

    /// <summary>
    /// This builds the same shape as Item, but the sprite is on the root and a number text sits at
    /// (0.3, -0.3). The show flag goes into typeItemDrop in the same way.
    /// </summary>
    static GameObject Soul(int show)
    {
        GameObject go = Build.Obj("SoulHeroDrop", null);
        SoulHeroDrop soul = go.AddComponent<SoulHeroDrop>();
        soul.typeItemDrop = show;
        soul.spriteItem = go.AddComponent<tk2dSprite>();
        soul.textMeshNumber = Build.Text("Number", go.transform, "", 0.3f, -0.3f);
        return go;
    }

    // The totem choice from stage 8: a random totem, change it or go.
    static GameObject SystemStart()
    {
        GameObject go = Build.Obj("SystemStart", null);
        SystemStartController start = go.AddComponent<SystemStartController>();
        start.spriteTotem = Build.Sprite("Totem", go.transform, "");
        start.textMeshNameTotem = Build.Text("Name", go.transform, "", 0, -1f);
        start.textMeshLevelTotem = Build.Text("Level", go.transform, "", 0, -1.5f);
        start.textMeshDesTotem = Build.Text("Effect", go.transform, "", 0, -2f);
        // Change and Attack sit side by side at x ±1.5; the controller keeps no reference to
        // either.
        Build.Button("Change", go.transform, go, "OnclickChange", -1, -1.5f, -2.8f);
        Build.Button("Attack", go.transform, go, "OnclickAttack", -1, 1.5f, -2.8f);
        return go;
    }

    /// <summary>
    /// The pause menu has two columns at x ±1.5 in rows 0 and -1.2. The controller keeps only the
    /// sound button's sprite and the replay button.
    /// </summary>
    static GameObject SystemPause()
    {
        GameObject go = Build.Obj("SystemPause", null);
        SystemPauseController pause = go.AddComponent<SystemPauseController>();
        Build.Sprite("Title", go.transform, "pause", 0, 1.5f);
        pause.spriteSound = Build.Button("Sound", go.transform, go, "OnclickBtnSound", -1, -1.5f, 0).AddComponent<tk2dSprite>();
        Build.Button("Continue", go.transform, go, "OnclickContinue", -1, 1.5f, 0);
        pause.btnReplay = Build.Button("Replay", go.transform, go, "OnclickReplay", -1, -1.5f, -1.2f);
        Build.Button("Home", go.transform, go, "OnclickHome", -1, 1.5f, -1.2f);
        return go;
    }

    // The win screen: stars that grow in, coins and diamonds (bonuses), items and soul stones, next, replay, home.
    static GameObject SystemWin()
    {
        GameObject go = Build.Obj("SystemWin", null);
        SystemWinController win = go.AddComponent<SystemWinController>();
        Build.Sprite("Title", go.transform, "victory", 0, 2.5f);
        win.StarsLight = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The three stars sit at x -1, 0 and 1.
            win.StarsLight[i] = Build.Sprite("Star" + (i + 1), go.transform, "starwin", -1f + i, 1.5f).gameObject;
            // A zero scale keeps each star invisible until it is grown.
            win.StarsLight[i].transform.localScale = Vector3.zero;
        }
        // Result writes pointItem and btnReplay straight into the controller's fields through out
        // parameters. It returns the texts in the fixed order coin, coin bonus, diamond, diamond
        // bonus, which the next four lines rely on.
        tk2dTextMesh[] texts = Result(go, out win.pointItem, out win.btnReplay);
        win.textMeshCoin = texts[0];
        win.textMeshCoinBonus = texts[1];
        win.textMeshDiamond = texts[2];
        win.textMeshDiamondBonus = texts[3];
        // Next sits at (2, -2.5), to the right of Replay at 0 and Home at -2.
        win.btnNext = Build.Button("Next", go.transform, go, "OnclickNext", -1, 2f, -2.5f);
        win.btnWatchDouble = Build.Button("Double", go.transform, go, "OnClickDoubleGold", -1, 2f, 0.5f);
        return go;
    }

    /// <summary>
    /// The lose screen is the win screen's shared part alone, with no stars, Next or Double button.
    /// </summary>
    static GameObject SystemLose()
    {
        GameObject go = Build.Obj("SystemLose", null);
        SystemLoseController lose = go.AddComponent<SystemLoseController>();
        Build.Sprite("Title", go.transform, "defeat", 0, 2.5f);
        tk2dTextMesh[] texts = Result(go, out lose.pointItem, out lose.btnReplay);
        lose.textMeshCoin = texts[0];
        lose.textMeshCoinBonus = texts[1];
        lose.textMeshDiamond = texts[2];
        lose.textMeshDiamondBonus = texts[3];
        return go;
    }

    // What the win and lose screens share: coin, coin bonus, diamond, diamond bonus; the items' row; replay and home.
    static tk2dTextMesh[] Result(GameObject go, out Transform pointItem, out GameObject replay)
    {
        string[] names = { "Coin", "CoinBonus", "Diamond", "DiamondBonus" };
        tk2dTextMesh[] texts = new tk2dTextMesh[4];
        for (int i = 0; i < 4; i++)
        {
            // The texts form two columns and two rows: x is -1 for even i and 0.5 for odd i, and y
            // is 0.5 for i 0–1 and -0.1 for i 2–3. For example, DiamondBonus (i = 3) sits at (0.5,
            // -0.1).
            texts[i] = Build.Text(names[i], go.transform, "", -1f + (i % 2) * 1.5f, 0.5f - (i / 2) * 0.6f);
            // Only the base coin and diamond texts are active at first; the bonus texts (odd i)
            // start hidden.
            texts[i].gameObject.SetActive(i % 2 == 0);
        }
        // The items row at y -1.3 is an empty anchor here.
        pointItem = Build.Obj("Items", go.transform, 0, -1.3f).transform;
        replay = Build.Button("Replay", go.transform, go, "OnclickReplay", -1, 0, -2.5f);
        Build.Button("Home", go.transform, go, "OnclickHome", -1, -2f, -2.5f);
        return texts;
    }
}
