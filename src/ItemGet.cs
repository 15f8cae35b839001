/*
 * Adds the item of the given type to the bag in Start and shows its name, icon and background.
 * countListItem gives the new item's ID and is bumped afterwards.
 */
using UnityEngine;

public class ItemGet : MonoBehaviour
{
    public int type, color;
    public tk2dTextMesh textMesh;
    public tk2dSprite spriteItem;
    public tk2dSprite spriteBG;
    ItemController ItemGets;
    string[] nameSpriteWeapon = new string[]
    {
        "meiken","anmie","bingyan","fengkuangmianju","tiantangzhiji","shengjian","yangdao","xiwa",
        "suiguchui","leishen","shengzhezhigong","kuangzhan","hudie","tiaozhantoujin",
        "molongzhixin","qiangxi","huiyao","xianfengdun","jingubang","miyinchui",
        "huolizhiqiu","shanbihufu","sanhua","zhenfen",
        "banjia","shuijingjian","biaoqiang","yazhizhiren","gongjizhizhua","suozijia",
        "banshourenzhifu","jiasushoutao","xiaoji","tieyitoukui","yuandun"

    };
    // Start is called before the first frame update
    void Start()
    {
        SetItemBonus();
    }
    void SetItemBonus()
    {
        ItemGets = DataController.GetInfoItemByType(type);
        ItemController _item = ItemController.Create(GameManager.countListItem, type, 1, 0);
        GameManager.countListItem++;
        DataController.ItemBags.Add(_item);
        // Name, icon and background all come from the TypeOfItem returned by DataController's
        // lookup.
        textMesh.text = GameManager.nameWeapon[ItemGets.TypeOfItem];
        spriteItem.SetSprite(nameSpriteWeapon[ItemGets.TypeOfItem]);
        SetBg(ItemGets.TypeOfItem);
    }
    void SetBg(int type)
    {
        // Same bands as the other item views: below 11, below 19, below 27, then the rest.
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
