using System.Collections.Generic;

public static class DataController
{
    //--One bag for each hero: the items the hero wears
    public static List<HeroesBag> HeroesBag = new List<HeroesBag>();
    //--The items the player has got
    public static List<ItemController> ItemBags = new List<ItemController>();
    //--One item of each type, to read the type's info
    public static List<ItemController> Items = new List<ItemController>();

    public static ItemController GetListItemBagByID(int id)
    {
        for (int i = 0; i < ItemBags.Count; i++)
        {
            if (ItemBags[i].ItemID == id)
            {
                return ItemBags[i];
            }
        }
        return null;
    }

    public static HeroesBag GetListBagByIDHero(int idHero)
    {
        for (int i = 0; i < HeroesBag.Count; i++)
        {
            if (HeroesBag[i].IDHero == idHero)
            {
                return HeroesBag[i];
            }
        }
        return null;
    }

    public static ItemController GetInfoItemByType(int type)
    {
        for (int i = 0; i < Items.Count; i++)
        {
            if (Items[i].TypeOfItem == type)
            {
                return Items[i];
            }
        }
        return null;
    }
}
