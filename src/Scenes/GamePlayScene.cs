/*
 * Builds the battle scene as objects and components, with no saved scene. It creates the camera
 * with a HUD child, a 3D arena collider, the castle with a 2D collider, and the enemy spawner. A
 * UIGamePlayController is wired both ways with the castle and spawner. Four skill cards are then
 * made whose buttons send indexed clicks to that controller. pointSkillWin points at the first
 * card, so it must be set after the loop.
 */
using UnityEngine;

// The GamePlay scene: the castle on the left, the lanes where enemies walk from the right, the HUD on the camera.
public static class GamePlayScene
{
    public static void Build()
    {
        // Inside this class the name Build means the method, so global:: is needed to reach the
        // Build class.
        Camera camera = global::Build.MainCamera();
        camera.gameObject.AddComponent<CameraGamePlay>();
        global::Build.Sounds();
        Transform ui = global::Build.Obj("HUD", camera.transform, 0, 0).transform;
        // The camera sits at world z -10, so a local z of 10 puts the HUD at world z 0.
        ui.localPosition = new Vector3(0, 0, 10);

        // the ground where a touch aims the crossbow when auto is off (3D, for Physics.RaycastAll)
        BoxCollider arena = global::Build.Add<BoxCollider>("Arena", null, 2f, -0.45f);
        // Centred at (2, -0.45), the arena spans x -7 to 11 and y -2.1 to 1.2.
        arena.size = new Vector3(18f, 3.3f, 1f);

        GameObject castleGo = global::Build.Obj("Castle", null, -5f, -0.4f);
        castleGo.tag = "Castle";
        castleGo.layer = LayerMask.NameToLayer("Castle");
        castleGo.AddComponent<BoxCollider2D>().size = new Vector2(2.2f, 6f);
        CastleController castle = castleGo.AddComponent<CastleController>();
        castle.clipHealthHouse = global::Build.Clipped("HP", ui, "hpCastle", -4.5f, 3.2f);
        castle.spriteStars = new tk2dSprite[3];
        // The stars sit at x -5.5, -5 and -4.5.
        for (int i = 0; i < 3; i++) castle.spriteStars[i] = global::Build.Sprite("Star" + (i + 1), ui, "starwin", -5.5f + i * 0.5f, 2.7f);
        castle.textMeshlevelCastle = global::Build.Text("CastleLevel", ui, "", -6f, 3.2f);
        // Registers "Text/HP" and loads it once; the field holds that template.
        castle.textMeshHPAdd = global::Build.Prefab("Text/HP", () => BattlePrefabs.FloatingText("HPText", 0));

        SpawnEnemyController spawn = global::Build.Add<SpawnEnemyController>("SpawnEnemy", null);
        spawn.textMeshInstance = global::Build.Text("Enemies", ui, "", 0, 3.2f);

        GameObject root = global::Build.Obj("UIGamePlay", ui);
        root.tag = "UIGamePlay";
        UIGamePlayController game = root.AddComponent<UIGamePlayController>();
        game.castle = castle;
        game.spawnEnemy = spawn;
        // The castle and spawner get back-references to the same controller that holds them.
        castle._UIGamePlay = game;
        spawn._UIGamePlay = game;
        game.pointMid = global::Build.Obj("pointMid", ui).transform;
        game.MusicGamePlay = global::Build.Audio("MusicGamePlay", root.transform, "MusicGamePlay");
        game.clipMP = global::Build.Clipped("MP", ui, "mpBar", -1.5f, -3.3f);
        // The MP bar and coin icon are tagged so they can be found by tag.
        game.clipMP.gameObject.tag = "posMP";
        game.textMP = global::Build.Prefab("Text/MP", () => BattlePrefabs.FloatingText("MPText", 0));
        game.textMeshCoinStage = global::Build.Text("Coin", ui, "0", 2f, 3.2f);
        global::Build.Sprite("CoinIcon", ui, "coin", 1.5f, 3.2f).gameObject.tag = "posCoin";
        // The sprite goes on the button object itself, so the controller can change the look of
        // the Speed and Auto buttons.
        game.spriteTimeScale = global::Build.Button("Speed", ui, root, "OnclickTimeScale", -1, 3.5f, 3.2f).AddComponent<tk2dSprite>();
        game.spriteAuto = global::Build.Button("Auto", ui, root, "ChangeAuto", -1, 4.5f, 3.2f).AddComponent<tk2dSprite>();
        game.btnPause = global::Build.Button("Pause", ui, root, "OnclickPause", -1, 5.8f, 3.2f);
        game.totem = global::Build.Sprite("Totem", ui, "").gameObject;
        game.totem.SetActive(false);

        // the 4 skill cards of the team: SkillN uses the skill of the hero in slot N
        game.heroCards = new HeroesCardGamePlay[4];
        for (int i = 0; i < 4; i++)
        {
            // Cards sit at x 1.5, 2.8, 4.1 and 5.4 along y -3.
            HeroesCardGamePlay card = global::Build.Add<HeroesCardGamePlay>("Card" + i, ui, 1.5f + i * 1.3f, -3f);
            card.gameObject.AddComponent<tk2dSprite>().spriteName = "cardEmpty";
            card.typeOfCard = i;
            card.UIGamePlay = game;
            // The click goes to root with index i, so OnclickSkillHeroes learns which card was
            // touched from its IndexController.
            GameObject skill = global::Build.Button("Skill" + i, card.transform, root, "OnclickSkillHeroes", i);
            card.collider = skill.GetComponent<BoxCollider>();
            card.spriteFrame = skill.AddComponent<tk2dSprite>();
            card.spriteHero = global::Build.Sprite("Hero", skill.transform, "");
            card.textMeshLevel = global::Build.Text("Level", skill.transform, "", -0.4f, 0.4f);
            card.Full = global::Build.Sprite("Full", skill.transform, "cardFull").gameObject;
            card.Layermask = global::Build.Clipped("Cooldown", skill.transform, "cardMask").gameObject;
            card.Layermask.SetActive(false);
            // The count text is a child of the cooldown mask, so it hides and shows with it.
            card.textmeshNumber = global::Build.Text("Count", card.Layermask.transform);
            game.heroCards[i] = card;
        }
        game.pointSkillWin = game.heroCards[0].transform;
    }
}
