/*
 * A serializable record of one item, built through Create, so JsonUtility can store it in the bags
 * JSON that SaveGameController writes.
 */
using System;

[Serializable]
public class ItemController
{
    public int ItemID;
    public int TypeOfItem; //--0..34
    public int LevelItem;  //--1..20
    public int isUse;      //--1 when a hero wears it

    public static ItemController Create(int itemID, int typeOfItem, int levelItem, int isUse)
    {
        ItemController item = new ItemController();
        item.ItemID = itemID;
        item.TypeOfItem = typeOfItem;
        item.LevelItem = levelItem;
        item.isUse = isUse;
        return item;
    }
}
