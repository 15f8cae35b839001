/*
 * Registers the castle, totem and talent screens and two effect builders by resource path. Each
 * screen puts its controller on a root, builds the board through Board, and fills the controller's
 * arrays and fields in fixed-size loops. Button clicks go to the root; an index set by
 * Build.Button tells shared handlers which totem or talent was touched. Each screen loads Noti
 * from Resources into its controller.
 */
using UnityEngine;
using Spine.Unity;

// The prefabs of the castle, totems and talents screens: SelectMap/3, SelectMap/2, SelectMap/4, Effect/EffUpTown, Effect/EffUpTalent.
public static class UpgradePrefabs
{
    public static void Register()
    {
        Resources.Register("SelectMap/3", Castle);
        Resources.Register("SelectMap/2", Totem);
        Resources.Register("SelectMap/4", Talent);
        // Both paths share one builder; the lambda passes in the object's name.
        Resources.Register("Effect/EffUpTown", () => Effect("EffUpTown"));
        Resources.Register("Effect/EffUpTalent", () => Effect("EffUpTalent"));
    }

    // The castle: level, attack, defense and HP now, their gains at the next level (Next), the price on the upgrade button.
    static GameObject Castle()
    {
        GameObject go = Build.Obj("SystemCastle", null);
        SystemCastleController castle = go.AddComponent<SystemCastleController>();
        // Board names its sprite "board" + root.name, so this one is "boardSystemCastle".
        Transform board = Board(go, out castle.btnclose);
        castle.board = board.gameObject;
        castle.Noti = (GameObject)Resources.Load("Noti");
        castle.textMeshLevelCastle = Build.Text("Level", board, "", 0, 2f);
        // The three increase texts are children of Next, so moving or toggling Next moves or
        // toggles all of them.
        castle.Next = Build.Obj("Next", board);
        string[] info = { "Attack", "Defense", "HP" };
        castle.textMeshInfoCastle = new tk2dTextMesh[3];
        castle.textMeshIncrease = new tk2dTextMesh[3];
        for (int i = 0; i < 3; i++)
        {
            // Rows at y 1, 0 and -1. The current value sits at x -1 and its increase at x 1 under
            // Next.
            castle.textMeshInfoCastle[i] = Build.Text(info[i], board, "", -1f, 1f - i);
            castle.textMeshIncrease[i] = Build.Text(info[i] + "Up", castle.Next.transform, "", 1f, 1f - i);
        }
        // btnUpgrade keeps the button's Transform, and the price text is its child.
        castle.btnUpgrade = Build.Button("Upgrade", board, go, "OnclickUpgrade", -1, 0, -2.2f).transform;
        castle.textMeshPrice = Build.Text("Price", castle.btnUpgrade);
        castle.PosEff = Build.Obj("PosEff", board, 0, 1f).transform;
        return go;
    }

    // The totems: 6 buttons with their level, the selection mark, the selected one's effect and upgrade price.
    static GameObject Totem()
    {
        GameObject go = Build.Obj("SystemTotem", null);
        SystemTotemController totem = go.AddComponent<SystemTotemController>();
        Transform board = Board(go, out totem.btnclose);
        totem.board = board.gameObject;
        totem.Noti = (GameObject)Resources.Load("Noti");
        totem.posTotem = new Transform[6];
        totem.textMeshLevelTotem = new tk2dTextMesh[6];
        for (int i = 0; i < 6; i++)
        {
            // x = -3.75 + i * 1.5 gives -3.75, -2.25, -0.75, 0.75, 2.25, 3.75, a row centred on 0.
            // The index i reaches OnclickTotem.
            GameObject button = Build.Button("Totem" + i, board, go, "OnclickTotem", i, -3.75f + i * 1.5f, 1f);
            // GameManager.nameSpriteTotem needs at least 6 entries, or this throws.
            button.AddComponent<tk2dSprite>().spriteName = GameManager.nameSpriteTotem[i];
            totem.posTotem[i] = button.transform;
            totem.textMeshLevelTotem[i] = Build.Text("Level", button.transform, "", 0, -0.7f);
        }
        totem.Selected = Build.Sprite("Selected", board, "selected").gameObject;
        totem.textMeshDesTotem = Build.Text("Effect", board, "", 0, -0.8f);
        totem.textMeshPrice = Build.Text("Price", Build.Button("Upgrade", board, go, "OnclickUpgradeTotem", -1, 0, -2.2f).transform);
        return go;
    }

    // The talent tree: 16 icons in 4 rows of 4, each with its level box; the selected one's icon, name, text and price.
    static GameObject Talent()
    {
        GameObject go = Build.Obj("SystemTalent", null);
        SystemTalentController talent = go.AddComponent<SystemTalentController>();
        Transform board = Board(go, out talent.btnclose);
        talent.board = board.gameObject;
        talent.Noti = (GameObject)Resources.Load("Noti");
        talent.posIconSkillTree = new GameObject[16];
        talent.boxPrice = new GameObject[16];
        talent.textMeshlevelTalent = new tk2dTextMesh[16];
        for (int i = 0; i < 16; i++)
        {
            // The column is i % 4 and the row is i / 4, spaced 1.2 apart. For example, i = 6 gives
            // x = -4 + 2 * 1.2 = -1.6 and y = 2 - 1 * 1.2 = 0.8.
            GameObject icon = Build.Button("Talent" + i, board, go, "OnclickTalent", i, -4f + (i % 4) * 1.2f, 2f - (i / 4) * 1.2f);
            icon.AddComponent<tk2dSprite>();
            talent.posIconSkillTree[i] = icon;
            // The level box sits 0.45 below its icon, and the level text is centred inside the
            // box.
            talent.boxPrice[i] = Build.Sprite("Box", icon.transform, "boxLevel", 0, -0.45f).gameObject;
            talent.textMeshlevelTalent[i] = Build.Text("Level", talent.boxPrice[i].transform);
        }
        talent.selected = Build.Sprite("Selected", board, "selected").gameObject;
        talent.spriteIcon = Build.Sprite("Icon", board, "", 2.5f, 2f);
        talent.textMeshNameSkill = Build.Text("Name", board, "", 2.5f, 1.2f);
        talent.textmeshDes = Build.Text("Text", board, "", 2.5f, 0.4f);
        talent.textMeshStars = Build.Text("Stars", board, "", 2.5f, -0.4f);
        talent.textMeshUpgrade = Build.Text("Label", Build.Button("Upgrade", board, go, "OnclickUpgrade", -1, 2f, -1.6f).transform);
        // The Reset button isn't stored; it only sends OnclickReset to the root.
        Build.Button("Reset", board, go, "OnclickReset", -1, 3.5f, -1.6f);
        return go;
    }

    // The board that scales in and out, with its close button.
    static Transform Board(GameObject root, out BoxCollider close)
    {
        Transform board = Build.Sprite("Board", root.transform, "board" + root.name).transform;
        // This close button sits at (4.5, 2.8), a different spot from the reward boards' (3.5,
        // 2.5).
        close = Build.Button("Close", board, root, "OnclickClose", -1, 4.5f, 2.8f).GetComponent<BoxCollider>();
        return board;
    }

    // A burst that plays once (1 s) and goes.
    static GameObject Effect(string name)
    {
        GameObject go = Build.Obj(name, null);
        SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
        skeleton.AnimationName = "animation";
        // CompleteSkeletonAnim is given the skeleton it watches.
        go.AddComponent<CompleteSkeletonAnim>().skeleton = skeleton;
        return go;
    }
}
