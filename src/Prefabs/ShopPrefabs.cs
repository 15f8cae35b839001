using UnityEngine;

// The prefabs of the paid and ad screens: Shop, MonthCard, packMirana, packMiss, SystemGift.
public static class ShopPrefabs
{
    public static void Register()
    {
        Resources.Register("SelectMap/Shop", Shop);
        Resources.Register("SelectMap/MonthCard", MonthCard);
        Resources.Register("SelectMap/packMirana", () => Pack("packMirana", 0));
        Resources.Register("SelectMap/packMiss", () => Pack("packMiss", 1));
        Resources.Register("SelectMap/SystemGift", Gift);
    }

    // The shop: three packs of coins or diamonds (the button shows the pack), restore and close.
    static GameObject Shop()
    {
        GameObject go = Build.Obj("Shop", null);
        SystemShopController shop = go.AddComponent<SystemShopController>();
        shop.board = Build.Obj("Board", go.transform);
        Transform board = shop.board.transform;
        shop.spriteCoin = new tk2dSprite[3];
        for (int i = 0; i < 3; i++)
        {
            shop.spriteCoin[i] = Build.Button("Buy" + (i + 1), board, go, "OnclickBuy", i, -3f + i * 3f, 0).AddComponent<tk2dSprite>();
        }
        Build.Button("Restore", board, go, "RestorePurchase", -1, 0, -2.2f);
        shop.btnclose = Build.Button("Close", board, go, "OnclickClose", -1, 4.5f, 2.5f).GetComponent<BoxCollider>();
        return go;
    }

    // The month cards: normal (200 diamonds a day) and fantastic (500), each button with its price or "Receive".
    static GameObject MonthCard()
    {
        GameObject go = Build.Obj("MonthCard", null);
        MonthCardController card = go.AddComponent<MonthCardController>();
        string[] names = { "NormalCard", "FantasticCard" };
        card.btnBuy = new GameObject[2];
        card.textMeshBuy = new tk2dTextMesh[2];
        for (int i = 0; i < 2; i++)
        {
            card.btnBuy[i] = Build.Button(names[i], go.transform, go, "OnclickBtnBuy", i, -2f + i * 4f, -1.5f);
            card.btnBuy[i].AddComponent<tk2dSprite>();
            card.textMeshBuy[i] = Build.Text("Text", card.btnBuy[i].transform);
        }
        Build.Button("Close", go.transform, go, "OnclickClose", -1, 4.5f, 2.5f);
        return go;
    }

    // A hero's package (0 Aasimar: Mirana, 1 Destiny: Miss Fortune): its picture, buy and close.
    static GameObject Pack(string name, int type)
    {
        GameObject go = Build.Sprite(name, null, name).gameObject;
        go.AddComponent<SystemPackController>().typePack = type;
        Build.Button("Buy", go.transform, go, "OnclickBuyPack", -1, 0, -2f);
        Build.Button("Close", go.transform, go, "OnclickClose", -1, 4.5f, 2.5f);
        return go;
    }

    // The video gift: the rolled hero's soul stones or diamonds, watch and close.
    static GameObject Gift()
    {
        GameObject go = Build.Obj("SystemGift", null);
        SystemGiftController gift = go.AddComponent<SystemGiftController>();
        gift.bonusSoul = Build.Sprite("BonusSoul", go.transform, "").gameObject;
        gift.bonusDiamond = Build.Sprite("BonusDiamond", go.transform, "diamondGift").gameObject;
        gift.bonusSoul.SetActive(false);
        gift.bonusDiamond.SetActive(false);
        Build.Button("Watch", go.transform, go, "OnclickWatch", -1, 0, -2f);
        Build.Button("Close", go.transform, go, "OnclickClose", -1, 4.5f, 2.5f);
        return go;
    }
}
