/*
 * Builds the equipment screens in code and binds them to their SelectMap paths, each one a
 * parentless root that holds its controller. The screens share three helpers: Item wraps a small
 * item view in a prefab path, Boxes lays out six boxes either as plain anchors or as buttons, and
 * Stars lays out five star sprites. ItemInfo fills five output fields of whichever controller
 * shows an item's details, so InfoEquipItem and BagItem build the same info panel into different
 * controllers. In both of those screens the info panel and the selection mark start hidden.
 */
using UnityEngine;

// The prefabs of the equipment screens: SelectMap/1, SelectMap/InfoEquipItem, SelectMap/BagItem, SelectMap/SystemUpgradeItem, SelectMap/BagItemUpgrade.
public static class EquipmentPrefabs
{
    public static void Register()
    {
        Resources.Register("SelectMap/1", SystemItem);
        Resources.Register("SelectMap/InfoEquipItem", InfoEquipItem);
        Resources.Register("SelectMap/BagItem", BagItem);
        Resources.Register("SelectMap/SystemUpgradeItem", SystemUpgradeItem);
        Resources.Register("SelectMap/BagItemUpgrade", BagItemUpgrade);
    }

    // The equipment screen: the 11 heroes, each with its 6 boxes of worn items; a hero's board opens its InfoEquipItem.
    static GameObject SystemItem()
    {
        GameObject go = Build.Obj("SystemItem", null);
        SystemItemController system = go.AddComponent<SystemItemController>();
        system.board = Build.Obj("Board", go.transform);
        system.btnclose = Build.Button("CloseEquipment", system.board.transform, go, "OnclickClose", -1, 6f, 3f).GetComponent<BoxCollider>();
        // The view prefab is built once, before the loop, and the same reference goes to all 11
        // hero boards.
        GameObject shown = Item("SelectMap/ItemShown", null, 0);
        system.HeroesItemCon = new HeroesItemController[11];
        for (int i = 0; i < 11; i++)
        {
            // The heroes sit in the six-column grid x = -5 + 2·(i % 6), at y 1.5 for heroes 0–5
            // and -1.5 for heroes 6–10; each button sends its hero index to OnclickHeroes.
            Transform hero = Build.Button("Hero" + i, system.board.transform, go, "OnclickHeroes", i, -5f + (i % 6) * 2f, (i < 6) ? 1.5f : -1.5f).transform;
            HeroesItemController board = hero.gameObject.AddComponent<HeroesItemController>();
            board.idHr = i;
            board.spriteFrame = Build.Sprite("Frame", hero, "");
            board.spriteHr = Build.Sprite("Head", hero, "");
            board.textMeshLevel = Build.Text("Level", hero);
            board.textMeshNameHero = Build.Text("Name", hero);
            board.battle = Build.Sprite("Battle", hero, "battle").gameObject;
            board.battle.SetActive(false);
            board.Item = shown;
            // With a null target the boxes are plain objects, not buttons, laid out under the
            // hero's board.
            board.BG_Item = Boxes(hero, "Box", null, null);
            system.HeroesItemCon[i] = board;
        }
        return go;
    }

    // A hero's 6 item boxes (0 the weapon), the info of a picked item with take off and upgrade, the hero's look.
    static GameObject InfoEquipItem()
    {
        GameObject go = Build.Obj("InfoEquipItem", null);
        InfoEquipItemController info = go.AddComponent<InfoEquipItemController>();
        info.board = Build.Obj("Board", go.transform);
        Transform board = info.board.transform;
        info.btnclose = Build.Button("CloseItems", board, go, "OnclickClose", -1, 6f, 3f).GetComponent<BoxCollider>();
        info.textMeshLevel = Build.Text("Level", board, "", -4f, 2.5f);
        info.textMeshName = Build.Text("Name", board, "", -4f, 3f);
        info.stars = Stars(Build.Obj("Stars", board, -4f, 2f).transform);
        info.skeletonHeroes = Build.Add<Spine.Unity.SkeletonAnimation>("Hero", board, -4f, 0f);
        // Here the boxes are buttons that send their index, 0 to 5, to OnclickBoxItem.
        info.BG_Item = Boxes(board, "Slot", go, "OnclickBoxItem");
        info.Item = Item("SelectMap/ItemWorn", "Worn", 0);
        info.Selected = Build.Sprite("Selected", board, "selected").gameObject;
        info.Selected.SetActive(false);
        info.Info = Build.Obj("Info", board, 3f, 0f);
        // The out parameters write straight into the controller's fields.
        ItemInfo(info.Info.transform, out info.Sprite_BGInfo, out info.SpriteIconInfo, out info.starsInfo, out info.textMeshNameItemInfo, out info.textMeshDesItemInfo);
        Build.Button("TakeOff", info.Info.transform, go, "OnclickTakeOff", -1, -1f, -2f);
        Build.Button("Upgrade", info.Info.transform, go, "OnclickUpgrade", -1, 1f, -2f);
        info.Info.SetActive(false);
        return go;
    }

    // The bag's unused items of the box's kind, the info of a picked one and its Equip button.
    static GameObject BagItem()
    {
        GameObject go = Build.Obj("BagItem", null);
        SystemBagItemController bag = go.AddComponent<SystemBagItemController>();
        Build.Button("CloseBag", go.transform, go, "OnclickClose", -1, 6f, 3f);
        bag.Scroll = Build.Add<tk2dUIScrollableArea>("Scroll", go.transform, -5f, 2.5f);
        // BG_Item is the Content child of the scroll area, where the bag's item views are meant to
        // go.
        bag.BG_Item = Build.Obj("Content", bag.Scroll.transform).transform;
        // typeClick 1 marks these views as bag items for OnclickItem.
        bag.ItemBag = Item("SelectMap/ItemBag", "Item", 1);
        bag.Selected = Build.Sprite("Selected", go.transform, "selected").gameObject;
        bag.Selected.SetActive(false);
        bag.Info = Build.Obj("Info", go.transform, 3f, 0f);
        ItemInfo(bag.Info.transform, out bag.spriteBG, out bag.SpriteIconInfo, out bag.starsInfo, out bag.textMeshNameItemInfo, out bag.textMeshDesItemInfo);
        Build.Button("Equip", bag.Info.transform, go, "OnclickEquip", -1, 0f, -2f);
        bag.Info.SetActive(false);
        return go;
    }

    // The item to upgrade, its 5 dedication boxes and the upgrade by coins or diamonds.
    static GameObject SystemUpgradeItem()
    {
        GameObject go = Build.Obj("SystemUpgradeItem", null);
        SystemUpgradeItemController upgrade = go.AddComponent<SystemUpgradeItemController>();
        upgrade.BG_ItemUpgrade = Build.Sprite("ItemUpgrade", go.transform, "", 0f, 2f);
        upgrade.IconItemUpgrade = Build.Sprite("Icon", upgrade.BG_ItemUpgrade.transform, "");
        upgrade.Stars = Stars(Build.Obj("Stars", go.transform, 0f, 1.3f).transform);
        upgrade.ItemPrefab = Item("SelectMap/ItemShown", null, 0);
        upgrade.BG_ItemDedication = new GameObject[5];
        for (int i = 0; i < 5; i++)
            upgrade.BG_ItemDedication[i] = Build.Button("Dedication", go.transform, go, "OnclickBoxItemDedication", -1, -2.4f + i * 1.2f, 0f);
        upgrade.Noti = (GameObject)Resources.Load("Noti");
        Build.Button("UpgradeCoin", go.transform, go, "OnclickUpgradeByCoin", -1, -1.5f, -2f);
        Build.Button("UpgradeDiamond", go.transform, go, "OnclickUpgradeByDiamond", -1, 1.5f, -2f);
        Build.Button("CloseUpgrade", go.transform, go, "OnclickClose", -1, 6f, 3f);
        return go;
    }

    // The bag's unused items to tick as dedication.
    static GameObject BagItemUpgrade()
    {
        GameObject go = Build.Obj("BagItemUpgrade", null);
        BagItemUpgradeController bag = go.AddComponent<BagItemUpgradeController>();
        bag.Scroll = Build.Add<tk2dUIScrollableArea>("Scroll", go.transform, -3f, 2.5f);
        bag.BG_ItemUpgrade = Build.Obj("Content", bag.Scroll.transform).transform;
        // typeClick 2 makes Item add the hidden tick sprite.
        bag.ItemBagUpgrade = Item("SelectMap/ItemPick", "Pick", 2);
        Build.Button("Ok", go.transform, go, "OnclickOk", -1, 0f, -3f);
        return go;
    }

    // An item's look; `button` (when named) sends OnclickItem, which does what typeClick says (0 worn, 1 bag, 2 tick).
    static GameObject Item(string path, string button, int typeClick)
    {
        // The view is built only inside the lambda passed to Build.Prefab, which captures button
        // and typeClick.
        return Build.Prefab(path, () =>
        {
            GameObject go = Build.Obj("Item", null);
            InfoItemController item = go.AddComponent<InfoItemController>();
            item.typeClick = typeClick;
            item.spriteBG = Build.Sprite("BG", go.transform, "");
            item.spriteItem = Build.Sprite("Icon", go.transform, "");
            item.systemStar = Build.Obj("Stars", go.transform, 0f, -0.4f);
            item.star = Stars(item.systemStar.transform);
            // Without a button name no button is added, so the ItemShown views send no click.
            if (button != null) Build.Button(button, go.transform, go, "OnclickItem");
            // Only type 2 views get the tick, and it starts hidden.
            if (typeClick == 2)
            {
                item.imgTicked = Build.Sprite("Tick", go.transform, "tick").gameObject;
                item.imgTicked.SetActive(false);
            }
            return go;
        });
    }

    /// <summary>
    /// With a null target, the boxes are plain objects, three per row, at x -0.5, 0 and 0.5 and y
    /// -0.6 or -1.1. Otherwise they are buttons that send their index, at x -1, 0.2 and 1.4 and y 1
    /// or -0.5. For example, box 4 is at (0, -1.1) as a plain object and at (0.2, -0.5) as a
    /// button.
    /// </summary>
    static GameObject[] Boxes(Transform parent, string name, GameObject target, string method)
    {
        GameObject[] boxes = new GameObject[6];
        for (int i = 0; i < 6; i++)
            boxes[i] = (target == null) ? Build.Obj(name + i, parent, -0.5f + (i % 3) * 0.5f, (i < 3) ? -0.6f : -1.1f)
                : Build.Button(name + i, parent, target, method, i, -1f + (i % 3) * 1.2f, (i < 3) ? 1f : -0.5f);
        return boxes;
    }

    /// <summary>
    /// The five stars are named Star0 to Star4, sit at x -0.4 to 0.4 in steps of 0.2, and start
    /// with an empty sprite name.
    /// </summary>
    static tk2dSprite[] Stars(Transform parent)
    {
        tk2dSprite[] stars = new tk2dSprite[5];
        for (int i = 0; i < 5; i++) stars[i] = Build.Sprite("Star" + i, parent, "", -0.4f + i * 0.2f, 0f);
        return stars;
    }

    /// <summary>
    /// The background and icon share the spot (0, 1.5); below them come the stars at 0.8, the name
    /// at 0.3 and the stats at -0.5.
    /// </summary>
    static void ItemInfo(Transform info, out tk2dSprite bg, out tk2dSprite icon, out tk2dSprite[] stars, out tk2dTextMesh name, out tk2dTextMesh des)
    {
        bg = Build.Sprite("BG", info, "", 0f, 1.5f);
        icon = Build.Sprite("Icon", info, "", 0f, 1.5f);
        stars = Stars(Build.Obj("Stars", info, 0f, 0.8f).transform);
        name = Build.Text("ItemName", info, "", 0f, 0.3f);
        des = Build.Text("Stats", info, "", 0f, -0.5f);
    }
}
