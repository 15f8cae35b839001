/*
 * Shows a dropped equipment item. When typeItemDrop is 0, it also generates one in Start: it draws
 * a random item type from a band chosen by type, adds it to the bag and records it in
 * GameManager.idItemDrop. SetInfoItemDropShow only displays a given type and adds nothing.
 */
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
    ItemController ItemsDrop;

    public tk2dSprite spriteItem;

    public tk2dSprite spriteBG;

    string[] nameSpriteWeapon = new string[]
    {
        "meiken","anmie","bingyan","fengkuangmianju","tiantangzhiji","shengjian","yangdao","xiwa",
        "suiguchui","leishen","shengzhezhigong","kuangzhan","hudie","tiaozhantoujin",
        "molongzhixin","qiangxi","huiyao","xianfengdun","jingubang","miyinchui",
        "huolizhiqiu","shanbihufu","sanhua","zhenfen",
        
        "banjia","shuijingjian","biaoqiang","yazhizhiren","gongjizhizhua","suozijia",
        "banshourenzhifu","jiasushoutao","xiaoji","tieyitoukui","yuandun"
    };

    public int typeItemDrop, type;
    void Start()
    {
        if(typeItemDrop == 0)
        {
            SetData();
        }
        
    }

    void SetData()
    {
        // Eight-wide band with an exclusive max. For example, type 2 gives 11 to 18, type 3 gives
        // 19 to 26 and type 4 gives 27 to 34, which match SetBg's background bands.
        int min = 11 + (type - 2) * 8;
        int max = 11 + (type - 1) * 8;

        int TypeItem = UnityEngine.Random.Range(min, max);

        ItemsDrop = DataController.GetInfoItemByType(TypeItem);
        // countListItem is the new item's ID and is bumped right after, so the next created item
        // gets a new ID.
        ItemController _item = ItemController.Create(GameManager.countListItem, TypeItem, 1, 0);
        GameManager.countListItem++;
        DataController.ItemBags.Add(_item);
        GameManager.idItemDrop.Add(TypeItem);
        // The icon comes from the looked-up item's TypeOfItem, not from TypeItem directly.
        spriteItem.SetSprite(nameSpriteWeapon[ItemsDrop.TypeOfItem]);
        SetBg(ItemsDrop.TypeOfItem);
    }

    public void SetInfoItemDropShow(int type)
    {
        spriteItem.SetSprite(nameSpriteWeapon[type]);
        SetBg(type);
    }
    void SetBg(int type)
    {
        if (type < 11)
        {
            spriteBG.SetSprite("equipmentbg1");
        }
        else if (type < 19)
        {
            spriteBG.SetSprite("equipmentbg2");
        }
        else if (type < 27)
        {
            spriteBG.SetSprite("equipmentbg3");
        }
        else
        {
            spriteBG.SetSprite("equipmentbg4");
        }
    }
}
