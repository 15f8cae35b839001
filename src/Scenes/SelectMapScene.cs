/*
 * Builds the SelectMap screen in code and fills in the references that SelectMapController and
 * each StageController need. The main camera gets the drag controller, and the texts, buttons and
 * pointMid are parented under the camera, so they move with it. The 120 stages sit under their own
 * root in the world. Every stage is handed the shared pointMid and camera controller, so both must
 * exist before the stage loop runs.
 */
using UnityEngine;

// The SelectMap scene: the map of 120 stages that the camera drags along, and the screen's buttons, texts and points.
public static class SelectMapScene
{
    public static void Build()
    {
        Camera camera = global::Build.MainCamera();
        camera.gameObject.AddComponent<CameraSelectMapController>();
        CameraSelectMapController cameraMap = camera.GetComponent<CameraSelectMapController>();
        global::Build.Sounds();
        Transform ui = camera.transform;

        GameObject root = global::Build.Obj("SelectMap", null);
        SelectMapController map = root.AddComponent<SelectMapController>();
        map.pointMid = global::Build.Obj("pointMid", ui, 0, 0).transform;
        // A local z of 10 puts the point on the camera's forward axis, 10 units ahead, which is
        // the centre of its view.
        map.pointMid.localPosition = new Vector3(0, 0, 10);
        map.MusicSelectMap = global::Build.Audio("MusicSelectMap", root.transform, "MusicSelectMap");
        map.Noti = global::Build.Prefab("Noti", Noti);

        map.textMeshCoin = global::Build.Text("Coin", ui, "", -4f, 3.2f);
        map.textMeshDiamond = global::Build.Text("Diamond", ui, "", -1.5f, 3.2f);
        map.textMeshStars = global::Build.Text("Stars", ui, "", 1f, 3.2f);
        // Both add buttons name the same handler and differ only in the integer, 0 or 1; buttons
        // with a handler of their own pass -1.
        global::Build.Button("AddCoin", ui, root, "OnclickAdd", 0, -3f, 3.2f);
        global::Build.Button("AddDiamond", ui, root, "OnclickAdd", 1, -0.5f, 3.2f);
        GameObject sound = global::Build.Button("Sound", ui, root, "OnclickBtnSound", -1, 5.5f, 3.2f);
        map.spriteSound = sound.AddComponent<tk2dSprite>();
        global::Build.Button("MonthCard", ui, root, "OnclickMonthCard", -1, 5.5f, 2f);
        global::Build.Button("TakeItem", ui, root, "OnclickTakeItem", -1, 5.5f, 1f);
        global::Build.Button("GoblinMine", ui, root, "OnclickGoblinMine", -1, 5.5f, 0f);
        global::Build.Button("Rate", ui, root, "RateGame", -1, 5.5f, -1f);
        map.giftCode = global::Build.Button("GiftCode", ui, root, "OpenGiftCode", -1, 5.5f, -2f);
        map.Gift = global::Build.Button("GiftVideo", ui, root, "OnclickGiftVideo", -1, -5.5f, 2f);
        map.DragonIsland = global::Build.Button("DragonIsland", ui, root, "OnclickDragonIsland", -1, -5.5f, 1f);
        map.DragonIsland.SetActive(false);

        string[] lower = { "Heroes", "Equipment", "Totem", "Castle", "Talent", "Chest", "Mission" };
        for (int i = 0; i < lower.Length; i++)
        {
            // There are seven buttons spaced 1.5 apart from x = -4.5, so Heroes sits at -4.5 and
            // Mission at 4.5; each passes its list index to the shared handler.
            GameObject button = global::Build.Button(lower[i], ui, root, "OnclickBtnLower", i, -4.5f + i * 1.5f, -3.2f);
            global::Build.Sprite("Icon", button.transform, "btn" + lower[i]);
        }
        // These lookups find the lower buttons by the names in the list above, so they must run
        // after the loop and must change if an entry is renamed.
        map.btnHero = ui.Find("Heroes");
        map.btnCastle = ui.Find("Castle");
        map.btnPub = ui.Find("Chest");
        map.pointRedCastle = global::Build.Sprite("PointRed", map.btnCastle, "pointRed", 0.4f, 0.4f).gameObject;
        map.pointRedMission = global::Build.Sprite("PointRed", ui.Find("Mission"), "pointRed", 0.4f, 0.4f).gameObject;

        Transform stages = global::Build.Obj("Stages", null).transform;
        for (int i = 0; i < 120; i++)
        {
            // The stages zigzag: x grows by 0.55 per stage from -1.5 and y flips between -0.8 and
            // 0.8, so stage1 is at (-1.5, -0.8) and stage120 at (63.95, 0.8); object names count
            // from 1 while idStg counts from 0.
            GameObject stage = global::Build.Obj("stage" + (i + 1), stages, -1.5f + i * 0.55f, (i % 2 == 0) ? -0.8f : 0.8f);
            StageController controller = stage.AddComponent<StageController>();
            controller.idStg = i;
            controller.spriteStg = stage.AddComponent<tk2dSprite>();
            controller.textMeshStage = global::Build.Text("Number", stage.transform);
            controller.pointMid = map.pointMid;
            controller.CMRSelectMap = cameraMap;
            global::Build.AddButton(stage, stage, "OnclickMyseft");
        }
        // Children keep their creation order, so these are stage1 and stage2.
        map.stage1 = stages.GetChild(0);
        map.stage2 = stages.GetChild(1);
    }

    // The notice that rises over the screen and fades.
    static GameObject Noti()
    {
        GameObject go = global::Build.Obj("Noti", null);
        NotificeController noti = go.AddComponent<NotificeController>();
        noti.textmesh = go.AddComponent<tk2dTextMesh>();
        return go;
    }
}
