using System;

[Serializable]
public class HeroesBag
{
    public int IDHero;
    //--ItemID of the item worn in each of the 6 boxes, -1 is an empty box
    public int IDItem1, IDItem2, IDItem3, IDItem4, IDItem5, IDItem6;

    public static HeroesBag Create(int idHero, int idItem1, int idItem2, int idItem3, int idItem4, int idItem5, int idItem6)
    {
        HeroesBag bag = new HeroesBag();
        bag.IDHero = idHero;
        bag.IDItem1 = idItem1;
        bag.IDItem2 = idItem2;
        bag.IDItem3 = idItem3;
        bag.IDItem4 = idItem4;
        bag.IDItem5 = idItem5;
        bag.IDItem6 = idItem6;
        return bag;
    }
}
