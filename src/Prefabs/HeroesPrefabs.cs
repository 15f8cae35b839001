/*
 * Builds the hero screens in code and binds them to SelectMap paths, along with one skeleton data
 * asset per hero and a level-up effect. Each screen builder puts its controller on a parentless
 * root, creates the children and stores them in the controller's fields. Skills supplies the row
 * of three skill icons that the list, info and upgrade screens all reuse. Heroes are indexed 0 to
 * 10 throughout, and their names come from GameManager.nameHr by that index.
 */
using UnityEngine;
using Spine.Unity;

// The prefabs of the heroes screens: SelectMap/0, SelectMap/InfoHeroes, SelectMap/UpgradeSkill, SkeletonHeroes/0..10, Effect/EffHero.
public static class HeroesPrefabs
{
    public static void Register()
    {
        Resources.Register("SelectMap/0", SystemHeroes);
        Resources.Register("SelectMap/InfoHeroes", InfoHeroes);
        Resources.Register("SelectMap/UpgradeSkill", UpgradeSkill);
        Resources.Register("Effect/EffHero", EffHero);
        for (int i = 0; i < 11; i++)
        {
            // Spaces are removed before "SkeletonData" is appended. name is declared inside the
            // loop, so each lambda keeps its own value.
            string name = GameManager.nameHr[i].Replace(" ", "") + "SkeletonData";
            // RegisterAsset takes a data asset rather than a GameObject; each asset is created
            // with new, and only its name is set.
            Resources.RegisterAsset("SkeletonHeroes/" + i, () => { SkeletonDataAsset data = new SkeletonDataAsset(); data.name = name; return data; });
        }
    }

    // The heroes screen: a board (button HeroN) for each of the 11 heroes and the close button.
    static GameObject SystemHeroes()
    {
        GameObject go = Build.Obj("SystemHeroes", null);
        SystemHeroesController system = go.AddComponent<SystemHeroesController>();
        system.board = Build.Obj("Board", go.transform);
        Transform board = system.board.transform;
        system.boardHero = new GameObject[11];
        for (int i = 0; i < 11; i++)
        {
            // The heroes use the same six-column grid: x = -5 + 2·(i % 6), at y 1.5 for heroes 0–5
            // and -1.5 for heroes 6–10.
            GameObject hero = Build.Button("Hero" + i, board, go, "OnclickHeroes", i, -5f + (i % 6) * 2f, i < 6 ? 1.5f : -1.5f);
            system.boardHero[i] = hero;
            HeroesInfoController info = hero.AddComponent<HeroesInfoController>();
            info.idHr = i;
            info.spriteFrame = hero.AddComponent<tk2dSprite>();
            info.spriteHr = Build.Sprite("Icon", hero.transform, "");
            info.textMeshLevel = Build.Text("Level", hero.transform, "", -0.6f, 0.8f);
            info.textMeshNameHero = Build.Text("Name", hero.transform, "", 0, -0.8f);
            // The skill row sits at y -1.1 under the icon, and its icons and locks go straight
            // into the controller's fields.
            Skills(hero.transform, -1.1f, out info.spriteSkills, out info.lockSkills);
            info.battle = Build.Sprite("InTeam", hero.transform, "iconBattle", 0.6f, 0.8f).gameObject;
            // The in-team mark starts hidden.
            info.battle.SetActive(false);
        }
        system.btnclose = Build.Button("CloseHeroes", board, go, "OnclickClose", -1, 6f, 3f).GetComponent<BoxCollider>();
        return go;
    }

    // A hero's info: stats now and the next level's gains, stars, soul stones, skills, and its buttons.
    static GameObject InfoHeroes()
    {
        GameObject go = Build.Obj("InfoHeroes", null);
        InfoHeroesController info = go.AddComponent<InfoHeroesController>();
        info.Noti = (GameObject)Resources.Load("Noti");
        info.board = Build.Obj("Board", go.transform);
        Transform board = info.board.transform;
        info.spriteFrame = Build.Sprite("Frame", board, "", -3f, 0.5f);
        info.spriteHr = Build.Sprite("Card", info.spriteFrame.transform, "");
        // The skeleton, the frame and the lock all sit at (-3, 0.5); the skeleton loops "idle".
        info.skeletonHeroes = Build.Add<SkeletonAnimation>("Skeleton", board, -3f, 0.5f);
        info.skeletonHeroes.loop = true;
        info.skeletonHeroes.AnimationName = "idle";
        info.LockHeroes = Build.Sprite("Lock", board, "lockHero", -3f, 0.5f).gameObject;
        info.textMeshLevel = Build.Text("Level", board, "", -3f, 2.2f);
        info.stars = new tk2dSprite[5];
        // The stars Star1 to Star5 sit at x -4 to -2 in steps of 0.5.
        for (int i = 0; i < 5; i++) info.stars[i] = Build.Sprite("Star" + (i + 1), board, "", -4f + i * 0.5f, -1.3f);
        info.clipStone = Build.Clipped("SoulStoneBar", board, "barSoulStone", -3f, -1.9f);
        // The soul stone text is a child of the clipped bar, so it moves with it.
        info.textMeshSoulStone = Build.Text("SoulStone", info.clipStone.transform);
        string[] stats = { "Attack", "Speed", "Crit", "ArmorPenetration" };
        info.textMeshInfo = new tk2dTextMesh[4];
        info.textMeshInfoNext = new tk2dTextMesh[4];
        for (int i = 0; i < 4; i++)
        {
            // The stat rows sit at y 2, 1.4, 0.8 and 0.2. Each "Next" text is a child placed 1.5
            // to the right of its stat, so it follows that row.
            info.textMeshInfo[i] = Build.Text(stats[i], board, "", 1f, 2f - i * 0.6f);
            info.textMeshInfoNext[i] = Build.Text("Next", info.textMeshInfo[i].transform, "", 1.5f);
        }
        info.allSkill = Build.Button("Skills", board, go, "OnclickUpgradeSkill", -1, 1f, -0.8f);
        // The skill icons are children of the Skills button, at its own height.
        Skills(info.allSkill.transform, 0, out info.spriteSkills, out info.lockSkills);
        info.btnUpgrade = Build.Button("Upgrade", board, go, "OnclickUpgradeLevelHr", -1, 0f, -2.5f).transform;
        // The price text is a child of the upgrade button.
        info.textMeshprice = Build.Text("Price", info.btnUpgrade);
        info.btnEvovel = Build.Button("Evolve", board, go, "OnclickEvolve", -1, 2f, -2.5f).transform;
        Build.Button("Back", board, go, "OnclickBack", -1, -5.5f, 0f);
        Build.Button("Next", board, go, "OnclickNext", -1, 5.5f, 0f);
        info.btnclose = Build.Button("CloseInfo", board, go, "OnclickClose", -1, 6f, 3f).GetComponent<BoxCollider>();
        return go;
    }

    // The skills of a hero: for each skill its name, text, level, and the upgrade button UpSkillN with its price.
    static GameObject UpgradeSkill()
    {
        GameObject go = Build.Obj("UpgradeSkill", null);
        UpgradeSkillController up = go.AddComponent<UpgradeSkillController>();
        up.Noti = (GameObject)Resources.Load("Noti");
        up.board = Build.Obj("Board", go.transform);
        Transform board = up.board.transform;
        // Skills first lays the icons out in one row; the loop below moves each icon to its own
        // row.
        Skills(board, 0, out up.spriteSkill, out up.lockSkills);
        up.nameSkill = new tk2dTextMesh[3];
        up.textMeshDesSkill = new tk2dTextMesh[3];
        up.textMeshLevelSkill = new tk2dTextMesh[3];
        up.textMeshprice = new tk2dTextMesh[3];
        up.btnUpgrade = new BoxCollider[3];
        for (int i = 0; i < 3; i++)
        {
            Transform skill = up.spriteSkill[i].transform;
            // This overrides Skills' position: icon i goes to (-4, 2 - 1.8·i), which gives y 2,
            // 0.2 and -1.6. The name, level and description are the icon's children, so they
            // follow it.
            skill.localPosition = new Vector3(-4f, 2f - i * 1.8f, 0);
            up.nameSkill[i] = Build.Text("Name", skill, "", 1f, 0.4f);
            up.textMeshLevelSkill[i] = Build.Text("Level", skill, "", 3f, 0.4f);
            up.textMeshDesSkill[i] = Build.Text("Description", skill, "", 3f, -0.3f);
            // Each upgrade button sits on its skill's row at x 4.5 and sends the skill index i.
            GameObject button = Build.Button("UpSkill" + (i + 1), board, go, "OnclickUpgrade", i, 4.5f, 2f - i * 1.8f);
            up.btnUpgrade[i] = button.GetComponent<BoxCollider>();
            // Every upgrade collider starts disabled, so none of these buttons responds until
            // something enables it.
            up.btnUpgrade[i].enabled = false;
            up.textMeshprice[i] = Build.Text("Price", button.transform);
        }
        up.btnclose = Build.Button("CloseSkill", board, go, "OnclickClose", -1, 6f, 3f).GetComponent<BoxCollider>();
        return go;
    }

    // The flash over a hero that levels up or evolves: it plays once and goes.
    static GameObject EffHero()
    {
        GameObject go = Build.Obj("EffHero", null);
        CompleteSkeletonAnim eff = go.AddComponent<CompleteSkeletonAnim>();
        // Unlike the battle effects, this gets a bare SkeletonAnimation with no data asset or
        // durations set here.
        eff.skeleton = go.AddComponent<SkeletonAnimation>();
        eff.skeleton.AnimationName = "animation";
        return go;
    }

    // Three skill icons Skill1..3 in a row, each with its lock.
    static void Skills(Transform parent, float y, out tk2dSprite[] sprites, out GameObject[] locks)
    {
        sprites = new tk2dSprite[3];
        locks = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The icons sit at x -0.6, 0 and 0.6 at the given y, and each lock is a child of its
            // icon.
            sprites[i] = Build.Sprite("Skill" + (i + 1), parent, "", -0.6f + i * 0.6f, y);
            locks[i] = Build.Sprite("Lock", sprites[i].transform, "lockSkill").gameObject;
        }
    }
}
