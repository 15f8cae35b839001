/*
 * Draws one equipment slot and routes clicks on it. SetData must run first: it stores the item,
 * picks the icon and background by item type, and shows stars by level. A click then opens one of
 * two info panels or toggles the item in GameManager.idItemUpgrade, depending on typeClick. That
 * list holds at most five item IDs.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfoItemController : MonoBehaviour
{
    /// <summary>
    /// 0 opens the equip info panel, 1 opens the bag info panel, and any other value toggles
    /// upgrade selection.
    /// </summary>
    public int typeClick;
    public int PosInBag;

    /// <summary>
    /// Assigned nowhere in the code here.
    /// </summary>
    int level;
    ItemController Items;

    public tk2dSprite spriteItem;

    public tk2dSprite spriteBG;

    public tk2dSprite[] star;

    public GameObject systemStar;

    public GameObject _Info;

    public GameObject imgTicked;

    /// <summary>
    /// One star sprite per colour tier. Tier is (LevelItem-1)/5, so levels 1 to 20 stay within
    /// these four entries.
    /// </summary>
    string[] colorStar = new string[] {"eStar1", "eStar2", "eStar3", "eStar4" };

    /// <summary>
    /// Indexed by TypeOfItem, so valid types are 0 to 34.
    /// </summary>
    string[] nameSpriteWeapon = new string[] 
    {
        "meiken","anmie","bingyan","fengkuangmianju","tiantangzhiji","shengjian","yangdao","xiwa",
        "suiguchui","leishen","shengzhezhigong","kuangzhan","hudie","tiaozhantoujin",
        "molongzhixin","qiangxi","huiyao","xianfengdun","jingubang","miyinchui",
        "huolizhiqiu","shanbihufu","sanhua","zhenfen",

        "banjia","shuijingjian","biaoqiang","yazhizhiren","gongjizhizhua","suozijia",
        "banshourenzhifu","jiasushoutao","xiaoji","tieyitoukui","yuandun"
    };

    public void OnclickItem()
    {
        if(typeClick == 0)
        {
            _Info.GetComponent<InfoEquipItemController>().ShowInfoItem(Items, PosInBag,this.gameObject);
        }
        else if(typeClick == 1)
        {
            _Info.GetComponent<SystemBagItemController>().ShowInfoItem(Items, transform.position);
        }
        else
        {
            SetTicked();
        }
    }
    /// <summary>
    /// Removes the item's ID if it is already listed. Otherwise it adds the ID only while fewer
    /// than five are selected, so a sixth pick does nothing. isAdd is true when a removal happened.
    /// </summary>
    void SetTicked()
    {
        bool isAdd = false;
        for (int i = 0; i < GameManager.idItemUpgrade.Count; i++)
        {
            if (GameManager.idItemUpgrade[i] == Items.ItemID)
            {
                GameManager.idItemUpgrade.Remove(Items.ItemID);
                imgTicked.SetActive(false);
                isAdd = true;
                break;
            }
        }
        if(isAdd == false && GameManager.idItemUpgrade.Count < 5)
        {
            GameManager.idItemUpgrade.Add(Items.ItemID);
            imgTicked.SetActive(true);
        }
    }
    public void SetData(ItemController it)
    {
        Items = it;

        spriteItem.SetSprite(nameSpriteWeapon[it.TypeOfItem]);

        SetBg(it.TypeOfItem);

        // For example, level 7 gives tier 1 and 2 stars, and level 10 gives tier 1 and 5 stars. A
        // remainder of 0 means a full row of five.
        int color = (it.LevelItem - 1) / 5;
        int num = it.LevelItem % 5;
        if (num == 0) num = 5;

        for (int i = 0; i < star.Length; i++)
        {
            if(i < num)
            {
                star[i].gameObject.SetActive(true);
                star[i].SetSprite(colorStar[color]);
            }
            else
            {
                star[i].gameObject.SetActive(false);
            }
        }

        if (typeClick == 2)
        {
            // In selection mode, restores the tick for items already chosen before this slot was
            // redrawn.
            for (int i = 0; i < GameManager.idItemUpgrade.Count; i++)
            {
                if (GameManager.idItemUpgrade[i] == Items.ItemID)
                {
                    imgTicked.SetActive(true);
                    break;
                }
                imgTicked.SetActive(false);
            }
        }

    }
    public void SetScale()
    {
        systemStar.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        systemStar.transform.localPosition = new Vector3(0, -0.13f, 0);
        spriteBG.scale  = new Vector3(0.35f, 0.35f, 0.35f);
        spriteItem.scale = new Vector3(0.35f, 0.35f, 0.35f);
    }

    void SetBg(int type)
    {
        // Type bands: 0 to 10, 11 to 18, 19 to 26, then 27 and up.
        if(type < 11)
        {
            spriteBG.SetSprite("equipmentbg1");
        }
        else if(type < 19)
        {
            spriteBG.SetSprite("equipmentbg2");
        }
        else if(type < 27)
        {
            spriteBG.SetSprite("equipmentbg3");
        }
        else
        {
            spriteBG.SetSprite("equipmentbg4");
        }
    }
}
