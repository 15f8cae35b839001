/*
 * Registers seven reward screens by resource path, each built when its builder runs. Most screens
 * hang a controller on a root object and wire it to the buttons. Each button's tk2dUIItem sends
 * its message to that root, and an IndexController tells shared handlers apart. Board and Opening
 * build the two shared layouts and fill the controller's fields through out parameters. Item
 * templates and Noti are loaded through Resources, so each built screen's fields hold loaded
 * objects rather than children of the screen.
 */
using Spine.Unity;
using UnityEngine;

// The prefabs of the reward screens: chests, get item, missions, sign-in, Dragon Island.
public static class RewardPrefabs
{
    public static void Register()
    {
        Resources.Register("SelectMap/5", Chest);
        Resources.Register("SelectMap/BonusChest", BonusChest);
        Resources.Register("SelectMap/GetItem", GetItem);
        Resources.Register("SelectMap/BonusGetItem", BonusGetItem);
        Resources.Register("SelectMap/6", Mission);
        Resources.Register("SelectMap/SignIn", SignIn);
        Resources.Register("SelectMap/Dragon", Dragon);
    }

    /// <summary>
    /// Loads from Resources on each call and casts the result, so a non-GameObject at "Noti" would
    /// throw here.
    /// </summary>
    static GameObject Noti() { return (GameObject)Resources.Load("Noti"); }

    // A screen: its root, the board that scales in and out, and the board's Close button.
    static Transform Board(GameObject root, out GameObject board, out BoxCollider close)
    {
        board = Build.Sprite("Board", root.transform, "board").gameObject;
        // The index is -1, so no IndexController is added. The click goes to root, where the
        // controller lives, not to the board.
        close = Build.Button("Close", board.transform, root, "OnclickClose", -1, 3.5f, 2.5f).GetComponent<BoxCollider>();
        return board.transform;
    }

    // The chest that opens (attack, then attack2 looping) and the OK area its rewards appear on, touchable once shown.
    static Transform Opening(GameObject root, out SkeletonAnimation chest)
    {
        // Placed 1.5 above the root's origin; the OK area sits at the origin below it.
        chest = Build.Add<SkeletonAnimation>("Chest", root.transform, 0, 1.5f);
        GameObject ok = Build.Button("OK", root.transform, root, "OnclickOK");
        ok.GetComponent<BoxCollider>().enabled = false;
        return ok.transform;
    }

    static GameObject Chest()
    {
        GameObject root = Build.Obj("SystemChest", null);
        SystemChestController c = root.AddComponent<SystemChestController>();
        Transform board = Board(root, out c.board, out c.btnclose);
        // The same object as btnclose, stored again as a position.
        c.pointClose = c.btnclose.transform;
        c.BGHero1 = Build.Sprite("BGHero1", board, "bgHero1").gameObject;
        c.BGHero2 = Build.Sprite("BGHero2", board, "bgHero2", 7).gameObject;
        c.BGHero3 = Build.Sprite("BGHero3", board, "bgHero3", 7).gameObject;
        c.curPage = Build.Sprite("Page", board, "curPage", -0.2f, -1f).gameObject;
        // OneTime (index 0) and TenTimes (index 1) both send OnclickOpen. The handler tells them
        // apart by the IndexController index.
        c.pointOneTime = Build.Button("OneTime", board, root, "OnclickOpen", 0, -2f, -2f).transform;
        // The price texts are children of their buttons, so they move with them.
        Build.Text("Price", c.pointOneTime, "180");
        Build.Text("Price", Build.Button("TenTimes", board, root, "OnclickOpen", 1, 2f, -2f).transform, "1500");
        c.Noti = Noti();
        return root;
    }

    static GameObject BonusChest()
    {
        GameObject root = Build.Obj("BonusChest", null);
        BonusChestController c = root.AddComponent<BonusChestController>();
        c.Point = Opening(root, out c.skeletonChest);
        c.Btn = Build.Button("Again", root.transform, root, "OnclickBtn", -1, 0, -2.5f);
        c.textMeshPrice = Build.Text("Price", c.Btn.transform);
        c.textMeshBtn = Build.Text("Label", c.Btn.transform);
        // The Again button stays hidden until the controller shows it.
        c.Btn.SetActive(false);
        // Build.Prefab registers this path and loads it once, so c.ItemBonus holds a template, not
        // a child of this screen.
        c.ItemBonus = Build.Prefab("SelectMap/ItemBonus", ItemBonus);
        c.Noti = Noti();
        return root;
    }

    static GameObject ItemBonus()
    {
        GameObject go = Build.Obj("ItemBonus", null);
        ItemBonus item = go.AddComponent<ItemBonus>();
        item.spriteBG = go.AddComponent<tk2dSprite>();
        item.spriteIcon = Build.Sprite("Icon", go.transform, "");
        // The icon starts with no sprite name and stays hidden until an item fills it.
        item.spriteIcon.gameObject.SetActive(false);
        item.textMesh = Build.Text("Text", go.transform, "", 0, -0.6f);
        return go;
    }

    static GameObject GetItem()
    {
        GameObject root = Build.Obj("GetItem", null);
        GetItemController c = root.AddComponent<GetItemController>();
        // C# evaluates arguments left to right, so Board runs and sets c.board and c.btnclose
        // before the Buy button is parented to the board it returns.
        Build.Text("Price", Build.Button("Buy", Board(root, out c.board, out c.btnclose), root, "OnclickGetItem", -1, 0, -2f).transform, "3000");
        c.Noti = Noti();
        return root;
    }

    static GameObject BonusGetItem()
    {
        GameObject root = Build.Obj("BonusGetItem", null);
        BonusGetItemController c = root.AddComponent<BonusGetItemController>();
        c.Point = Opening(root, out c.skeletonChest);
        c.ItemGet = Build.Prefab("SelectMap/ItemGet", ItemGet);
        return root;
    }

    static GameObject ItemGet()
    {
        GameObject go = Build.Obj("ItemGet", null);
        ItemGet item = go.AddComponent<ItemGet>();
        item.spriteBG = go.AddComponent<tk2dSprite>();
        item.spriteItem = Build.Sprite("Icon", go.transform, "");
        item.textMesh = Build.Text("Text", go.transform, "", 0, -0.6f);
        return go;
    }

    static GameObject Mission()
    {
        GameObject root = Build.Obj("SystemMission", null);
        SystemMissionController c = root.AddComponent<SystemMissionController>();
        Transform board = Board(root, out c.board, out c.btnclose);
        string[] names = { "Stages", "Stars", "Kills", "Skills" };
        for (int i = 0; i < 4; i++)
        {
            // Rows go down by 1 from y 1.5: Stages 1.5, Stars 0.5, Kills -0.5, Skills -1.5.
            // typeOfMission matches the index into names.
            BonusMissionController m = Build.Add<BonusMissionController>("Mission" + names[i], board, 0, 1.5f - i);
            m.typeOfMission = i;
            m._systemMission = c;
            m.texhMeshnameMission = Build.Text("Name", m.transform, "", -2f);
            m.textMeshProgress = Build.Text("Progress", m.transform, "", 0);
            m.texhMeshCoin = Build.Text("Reward", m.transform, "", 1.5f);
            // The target is the row's own object, so OnclickReceive reaches that row's
            // BonusMissionController, not the screen's controller.
            m.buttonReceive = Build.Button("Receive" + names[i], m.transform, m.gameObject, "OnclickReceive", -1, 3f);
            m.buttonReceive.AddComponent<tk2dSprite>();
            m.textMeshReceive = Build.Text("Label", m.buttonReceive.transform);
        }
        c.bnsReward = Build.Prefab("SelectMap/MissionDrop", MissionDrop);
        c.textMeshReward = Build.Prefab("SelectMap/MissionText", MissionText);
        return root;
    }

    // A coin (or diamond) thrown up when a mission reward is received.
    static GameObject MissionDrop()
    {
        GameObject go = Build.Sprite("Drop", null, "coin").gameObject;
        // The Rigidbody2D puts the drop under 2D physics, so it falls after it is thrown.
        go.AddComponent<Rigidbody2D>();
        return go;
    }

    static GameObject MissionText()
    {
        GameObject go = Build.Obj("RewardText", null);
        // The text mesh sits on the same object as the TextMeshController that uses it.
        go.AddComponent<TextMeshController>().textMesh = go.AddComponent<tk2dTextMesh>();
        return go;
    }

    static GameObject SignIn()
    {
        GameObject root = Build.Obj("SignIn", null);
        SignInController c = root.AddComponent<SignInController>();
        // There are 14 days, and these two arrays and the gifts list are indexed by day - 1.
        c.posBonus = new Transform[14];
        c.imgReceived = new GameObject[14];
        string[] gifts = { "coin5000", "coin20000", "CrystalMaidenHead", "diamond200", "diamond300", "coin50000", "YurneroHead",
            "coin100000", "diamond500", "coin300000", "DemonHunterHead", "coin500000", "diamond1000", "MissFortuneHead" };
        for (int i = 0; i < 14; i++)
        {
            // x = -3 + (i % 7) gives 7 columns from -3 to 3. Days 1–7 sit at y 1 and days 8–14 at
            // y -1. For example, i = 9 (Day10) lands at (-1, -1) with sprite coin300000.
            c.posBonus[i] = Build.Sprite("Day" + (i + 1), root.transform, gifts[i], -3f + (i % 7), i < 7 ? 1f : -1f).transform;
            // Each received mark is a child of its day and starts hidden.
            c.imgReceived[i] = Build.Sprite("Received", c.posBonus[i], "received").gameObject;
            c.imgReceived[i].SetActive(false);
        }
        c.Selected = Build.Sprite("Selected", root.transform, "selected").gameObject;
        c.btnReceive = Build.Button("Receive", root.transform, root, "OnclickReceive", -1, 0, -2.5f);
        c.btnReceive.AddComponent<tk2dSprite>().spriteName = "summonbut";
        c.textMeshbtnReceive = Build.Text("Label", c.btnReceive.transform, "Receive");
        // The Close button isn't stored in a field; it only sends OnclickClose to the root.
        Build.Button("Close", root.transform, root, "OnclickClose", -1, 3.5f, 2.5f);
        return root;
    }

    static GameObject Dragon()
    {
        GameObject root = Build.Obj("Dragon", null);
        SelectStageDragon c = root.AddComponent<SelectStageDragon>();
        c.textMeshLevel = Build.Text("Level", root.transform, "", 0, 1f);
        // btnUpgrade holds the Start button, which sends OnclickStart.
        c.btnUpgrade = Build.Button("Start", root.transform, root, "OnclickStart", -1, 0, -1f);
        c.btnUpgrade.AddComponent<tk2dSprite>();
        // The cost text is a child of the Reset button at (2, -2), whose click sends
        // OnClickResetDragon.
        c.txtCostReset = Build.Text("Cost", Build.Button("Reset", root.transform, root, "OnClickResetDragon", -1, 2f, -2f).transform);
        Build.Button("Close", root.transform, root, "OnclickClose", -1, 3.5f, 2.5f);
        return root;
    }
}
