using UnityEngine;
using Xunit;

public class EquipmentTests
{
    // A player past the tutorial, started at the menu (which makes the heroes' bags), on the map.
    static void OpenMap(int seed = 1)
    {
        Game.NewPlayer(seed);
        GameManager.Tutorial = 10;
        Game.Open("Menu");
        Game.Open("SelectMap");
    }

    // An item got into the bag as drops and Get Item put it there.
    static ItemController Give(int type, int level = 1)
    {
        // countListItem is handed to the new item and raised right after, so two Give calls never
        // pass the same number and Wear can point a box at this item alone.
        ItemController item = ItemController.Create(GameManager.countListItem, type, level, 0);
        GameManager.countListItem++;
        DataController.ItemBags.Add(item);
        return item;
    }

    // The item as Equip leaves it: worn in the hero's box.
    static ItemController Wear(int type, int level, int box)
    {
        ItemController item = Give(type, level);
        // isUse is 1 while worn and 0 in the bag; EquipFromTheBagOfTheSlotsKind and
        // TakeOffPutsTheItemBackInTheBag check both values.
        item.isUse = 1;
        HeroesBag bag = DataController.GetListBagByIDHero(0);
        // Box 0 is IDItem1; any other box number sets IDItem2.
        if (box == 0) bag.IDItem1 = item.ItemID; else bag.IDItem2 = item.ItemID;
        return item;
    }

    // Alleria's info on the equipment screen, the upgrade screen of her n-th worn item and, when picks > 0, that many dedications.
    static void OpenUpgrade(int worn, int picks)
    {
        Game.Click("Equipment");
        Game.Click("Hero0");
        Game.Wait(1f);
        Game.Click("Worn", worn);
        Game.Click("Upgrade");
        // With picks of 0 the dedication list is never opened.
        if (picks > 0) Pick(picks);
    }

    static void Pick(int picks)
    {
        Game.Click("Dedication");
        // Picks count from 1, the first bag entry shown.
        for (int i = 1; i <= picks; i++) Game.Click("Pick", i);
        Game.Click("Ok");
    }

    [Fact]
    public void EquipFromTheBagOfTheSlotsKind()
    {
        OpenMap();
        ItemController mask = Give(3);   // Mask of Madness, a weapon
        Give(27);                        // Quelling Blade
        Game.Click("Equipment");
        Game.Click("Hero1");
        Assert.Null(Game.Find<InfoEquipItemController>());   // Zeus is locked
        Game.Click("Hero0");
        Game.Wait(1f);
        // Slot0 lists the mask but not the blade; Slot1 lists the blade at the end of this test,
        // so the bag shows only items of the slot's kind.
        Game.Click("Slot0");
        string bag = Game.Screen();
        Assert.Contains("BagItem(Clone)/Scroll/Content/Item(Clone)/Icon: [fengkuangmianju]", bag);
        Assert.DoesNotContain("[yazhizhiren]", bag);

        Game.Click("Item");
        string info = Game.Screen();
        Assert.Contains("BagItem(Clone)/Info/ItemName: \"Mask of Madness\"", info);
        Assert.Contains("BagItem(Clone)/Info/Stats: \"Hero attack +9.9\"", info);
        Assert.Contains("BagItem(Clone)/Info/Stars/Star0: [eStar1]", info);
        Assert.DoesNotContain("BagItem(Clone)/Info/Stars/Star1", info);

        Game.Click("Equip");
        Assert.Equal(mask.ItemID, DataController.GetListBagByIDHero(0).IDItem1);
        Assert.Equal(1, mask.isUse);
        string screen = Game.Screen();
        Assert.DoesNotContain("BagItem", screen);
        Assert.Contains("InfoEquipItem(Clone)/Board/Slot0/Item(Clone)/Icon: [fengkuangmianju]", screen);
        Assert.Contains("SystemItem(Clone)/Board/Hero0/Box0/Item(Clone)/Icon: [fengkuangmianju]", screen);

        Game.Click("Slot1");
        Assert.Contains("Content/Item(Clone)/Icon: [yazhizhiren]", Game.Screen());
        Game.NoErrors();
    }

    [Fact]
    public void TakeOffPutsTheItemBackInTheBag()
    {
        OpenMap();
        ItemController blade = Wear(27, 1, 1);
        Game.Click("Equipment");
        Assert.Contains("Hero0/Box1/Item(Clone)/Icon: [yazhizhiren]", Game.Screen());
        Game.Click("Hero0");
        Game.Wait(1f);
        Game.Click("Worn");
        Assert.Contains("InfoEquipItem(Clone)/Board/Info/ItemName: \"Quelling Blade\"", Game.Screen());
        Game.Click("TakeOff");
        Assert.Equal(-1, DataController.GetListBagByIDHero(0).IDItem2);
        Assert.Equal(0, blade.isUse);
        Assert.DoesNotContain("[yazhizhiren]", Game.Screen());
        Game.Click("Slot1");
        Assert.Contains("Content/Item(Clone)/Icon: [yazhizhiren]", Game.Screen());
        Game.NoErrors();
    }

    [Fact]
    public void UpgradeWithFiveDedicationsRaisesTheLevel()
    {
        OpenMap();
        GameManager.totalCoin = 60000;
        ItemController mask = Wear(3, 1, 0);
        // Six items of types 0 and 1 in turn. With the worn mask the bag holds 7, and 2 remain
        // once the five picked are spent.
        for (int i = 0; i < 6; i++) Give(i % 2);
        OpenUpgrade(1, 6);   // the sixth pick is refused: 5 at most
        Assert.Equal(5, GameManager.idItemUpgrade.Count);
        Assert.Contains("SystemUpgradeItem(Clone)/Dedication/Item(Clone)/Icon: [anmie]", Game.Screen());

        // The coin upgrade costs 50000 here: 60000 leaves 10000.
        Game.Click("UpgradeCoin");
        Assert.Equal(2, mask.LevelItem);
        Assert.Equal(10000, GameManager.totalCoin);
        Assert.Equal(2, DataController.ItemBags.Count);   // the dedications are gone
        Assert.NotNull(GameObject.Find("EffUpTown(Clone)"));
        Assert.DoesNotContain("Dedication/Item", Game.Screen());

        Game.Click("CloseUpgrade");
        string info = Game.Screen();
        // At level 2 the attack goes from 9.9 to 15.84, 1.6 times. The second star shows on both
        // the info board and the slot.
        Assert.Contains("Board/Info/Stats: \"Hero attack +15.84\"", info);
        Assert.Contains("Board/Info/Stars/Star1: [eStar1]", info);
        Assert.Contains("Board/Slot0/Item(Clone)/Stars/Star1: [eStar1]", info);
        Game.NoErrors();
    }

    [Fact]
    public void FailureShowsNotice14AndCoinsConsumeTheDedication()
    {
        OpenMap();
        GameManager.totalCoin = 50000;
        ItemController mask = Wear(3, 19, 0);   // 77 points to beat with 5 weak dedications: 5
        for (int i = 0; i < 5; i++) Give(34);
        OpenUpgrade(1, 5);

        // The diamond try fails, leaves diamonds at 0 and keeps the five dedications. The coin try
        // below takes all 50000 coins and consumes them.
        Game.Click("UpgradeDiamond");
        Assert.Equal(19, mask.LevelItem);
        Assert.Equal(0, GameManager.totalDiamond);
        Assert.Contains("Noti(Clone): \"Upgrade Item failed!\"", Game.Screen());
        Assert.Equal(6, DataController.ItemBags.Count);   // kept

        Game.Click("UpgradeCoin");
        Assert.Equal(19, mask.LevelItem);
        Assert.Equal(0, GameManager.totalCoin);
        Assert.Single(DataController.ItemBags);   // consumed
        Game.NoErrors();
    }

    [Fact]
    public void RefusedBelowFiveItemsAtLevel20AndWhenShort()
    {
        OpenMap();
        GameManager.totalDiamond = 50;
        // A level 20 item in box 0 is refused with "Max!" at the end of this test.
        Wear(0, 20, 0);
        ItemController blade = Wear(27, 1, 1);
        for (int i = 0; i < 5; i++) Give(34);

        // The blade is the second worn item. Three picks are too few; reopening the list and
        // pressing Ok keeps the same three.
        OpenUpgrade(2, 3);
        Game.Click("Dedication");
        Game.Click("Ok");   // the same three again
        Game.Click("UpgradeCoin");
        Assert.Contains("\"Item less than 5\"", Game.Screen());
        Game.Click("Dedication");
        Game.Click("Pick", 4);
        Game.Click("Pick", 5);
        Game.Click("Ok");
        Game.Click("UpgradeCoin");
        Assert.Contains("\"Not enough coins!\"", Game.Screen());
        Game.Click("UpgradeDiamond");
        Assert.Contains("\"Not enough diamonds!\"", Game.Screen());
        Assert.Equal(1, blade.LevelItem);
        // 1000 is the coin balance a new player starts with; neither refusal spent any of it.
        Assert.Equal(1000, GameManager.totalCoin);
        // Two worn items plus the five dedications, none consumed.
        Assert.Equal(7, DataController.ItemBags.Count);
        Game.Click("CloseUpgrade");

        Game.Click("Worn", 1);
        Game.Click("Upgrade");
        Pick(5);
        Game.Click("UpgradeCoin");
        Assert.Contains("\"Max!\"", Game.Screen());
        Game.NoErrors();
    }
}
