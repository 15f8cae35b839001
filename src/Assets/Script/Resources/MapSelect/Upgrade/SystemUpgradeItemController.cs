/*
 * Runs an upgrade screen for one equipment item. It shows the item's icon, tier background and
 * stars, collects sacrificed items from the ids in GameManager.idItemUpgrade, and rolls a random
 * upgrade paid with coins or diamonds. SetStar sets maxPointSuccess from the item's type band and
 * level, and checkInstanceItemDedication sums percentSuccess from the sacrificed items; a roll
 * compares the two. After a success, or after a failed coin roll, the sacrificed items leave
 * DataController.ItemBags, the shared id list is cleared and the slots are emptied; after a failed
 * diamond roll they are kept.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
public class SystemUpgradeItemController : MonoBehaviour
{
    int countItem = 0;
    /// <summary>
    /// Per-level growth of maxPointSuccess, read from index 3 for types below 11 down to index 0
    /// for types 27 and above.
    /// </summary>
    float[] pointUpgrade = { 1.0f, 2.0f, 3.0f, 4.0f };
    /// <summary>
    /// Base and per-level amounts each sacrificed item adds to percentSuccess, using the same
    /// band-to-index order as pointUpgrade.
    /// </summary>
    float[] pointbaseUpgrade = { 1.0f, 2.0f, 3.0f, 5.0f };
    float[] pointlevelUpgrade = { 0.2f, 0.3f, 0.4f, 0.5f };
    float maxPointSuccess = 0f;
    float percentSuccess = 0f;
    public GameObject ItemPrefab;
    public GameObject _InfoEquip;

    public GameObject[] BG_ItemDedication;

    /// <summary>
    /// Sacrificed items in slot order; unused slots stay null after checkInstanceItemDedication
    /// clears the array.
    /// </summary>
    ItemController[] itemDedication = new ItemController[5];

    public tk2dSprite BG_ItemUpgrade;
    public tk2dSprite IconItemUpgrade;
    public tk2dSprite[] Stars;
    string[] colorStar = { "eStar1", "eStar2", "eStar3", "eStar4" };

    public SkeletonAnimation SkeletonAnimation;

    string[] nameSpriteWeapon = { "meiken", "anmie", "bingyan", "fengkuangmianju", "tiantangzhiji",
                                       "shengjian", "yangdao", "xiwa", "suiguchui", "leishen",
                                       "shengzhezhigong", "kuangzhan", "hudie", "tiaozhantoujin", "molongzhixin",
                                       "qiangxi", "huiyao", "xianfengdun", "jingubang", "miyinchui",
                                       "huolizhiqiu", "shanbihufu", "sanhua", "zhenfen", "banjia",
                                       "shuijingjian", "biaoqiang", "yazhizhiren", "gongjizhizhua", "suozijia",
                                       "banshourenzhifu", "jiasushoutao", "xiaoji", "tieyitoukui", "yuandun"};
    public ItemController item;
    public GameObject Noti;
    // Use this for initialization
    void Start()
    {
        SetItemUpgrade();
    }
    void SetItemUpgrade()
    {
        IconItemUpgrade.SetSprite(nameSpriteWeapon[item.TypeOfItem]);
        SetBg(item.TypeOfItem);
        SetStar();
    }
    void SetStar()
    {
        if (item.TypeOfItem < 11)
        {
            // Example: type 5 at level 3 gives 5 + 2 * 4 = 13.
            maxPointSuccess = 5 + (item.LevelItem - 1) * pointUpgrade[3];
        }
        else if (item.TypeOfItem < 19)
        {
            maxPointSuccess = 6 + (item.LevelItem - 1) * pointUpgrade[2];
        }
        else if (item.TypeOfItem < 27)
        {
            maxPointSuccess = 8 + (item.LevelItem - 1) * pointUpgrade[1];
        }
        else
        {
            maxPointSuccess = 10 + (item.LevelItem - 1) * pointUpgrade[0];
        }
        // _nStar picks the star sprite for each block of five levels, and _nLevel is how many
        // stars show in that block. Level 7 gives sprite index 1 with 2 stars; level 10 gives
        // index 1 and 0, which becomes 5 stars. Upgrades stop once the level reaches 20, so the
        // index stays within 0 to 3.
        int _nStar = (item.LevelItem - 1) / 5;
        int _nLevel = item.LevelItem % 5;
        if (_nLevel == 0)
        {
            _nLevel = 5;
        }
        for (int i = 0; i < Stars.Length; i++)
        {
            if (i < _nLevel)
            {
                Stars[i].gameObject.SetActive(true);
                Stars[i].SetSprite(colorStar[_nStar]);
            }
            else
            {
                Stars[i].gameObject.SetActive(false);
            }
        }
    }
    void SetBg(int type)
    {
        // Uses the same type bands as SetStar and checkInstanceItemDedication.
        if (type < 11)
        {
            BG_ItemUpgrade.SetSprite("equipmentbg1");
        }
        else if (type >= 11 && type < 19)
        {
            BG_ItemUpgrade.SetSprite("equipmentbg2");
        }
        else if (type >= 19 && type < 27)
        {
            BG_ItemUpgrade.SetSprite("equipmentbg3");
        }
        else if (type >= 27)
        {
            BG_ItemUpgrade.SetSprite("equipmentbg4");
        }
    }


    void OnclickBoxItemDedication()
    {
        AudioController.Instance.SoundButtonAll();
        GameObject _bagitem = Instantiate(Resources.Load("SelectMap/BagItemUpgrade"), transform.position, Quaternion.identity) as GameObject;
        // The spawned bag gets a reference back to this screen object.
        _bagitem.GetComponent<BagItemUpgradeController>()._SystemUpItem = gameObject;
    }
    void OnclickUpgradeByCoin()
    {
        AudioController.Instance.SoundButtonAll();
        // Requires five sacrificed items and a level below 20. The coins are deducted before the
        // roll, whatever the outcome.
        if (countItem >= 5)
        {
            if (item.LevelItem < 20)
            {
                if (GameManager.totalCoin >= 50000)
                {
                    GameManager.totalCoin -= 50000;
                    SetAfterUpgrade(0);
                }
                else
                {
                    ShowNotifice(5);
                }
            }
            else
            {
                ShowNotifice(4);
            }
        }
        else
        {
            ShowNotifice(2);
        }
    }
    void OnclickUpgradeByDiamond()
    {
        AudioController.Instance.SoundButtonAll();
        if (countItem >= 5)
        {
            if (item.LevelItem < 20)
            {
                if (GameManager.totalDiamond >= 100)
                {
                    GameManager.totalDiamond -= 100;
                    SetAfterUpgrade(1);
                }
                else
                {
                    ShowNotifice(6);
                }
            }
            else
            {
                ShowNotifice(4);
            }
        }
        else
        {
            ShowNotifice(2);
        }
    }
    void SetAfterUpgrade(int typeUp)
    {
        // Example: five level-1 items of type 30 add 1 each, so percentSuccess is 5. Against
        // maxPointSuccess 13, the roll succeeds when it falls between 0 and 5.
        float _point = Random.Range(0, maxPointSuccess);
        if (_point <= percentSuccess)
        {
            Instantiate(Resources.Load("Effect/EffUpTown"), new Vector3(transform.position.x, 0, -3), Quaternion.identity);
            item.LevelItem += 1;
            // Recomputes maxPointSuccess for the new level before the next roll.
            SetStar();
            RemoveItem();
            SetIDItem();
            DeleteChild();
            countItem = 0;
        }
        else
        {
            ShowNotifice(14);
            // Only a failed coin upgrade consumes the sacrificed items. A failed diamond upgrade
            // keeps them and countItem, so the player can roll again.
            if (typeUp == 0)
            {
                SetStar();
                RemoveItem();
                SetIDItem();
                DeleteChild();
                countItem = 0;
            }
        }
    }
    void RemoveItem()
    {
        // Goes through all five entries, including any null ones left by fewer selections.
        for (int i = 0; i < itemDedication.Length; i++)
        {
            DataController.ItemBags.Remove(itemDedication[i]);
        }
    }
    
    public void checkInstanceItemDedication()
    {
        DeleteChild();
        percentSuccess = 0;
        countItem = 0;
        // Empties the array so items from an earlier selection can't stay in later slots.
        System.Array.Clear(itemDedication, 0, itemDedication.Length);
        // The id at position i fills slot i, so the slot arrays limit how many ids fit.
        for (int i = 0; i < GameManager.idItemUpgrade.Count; i++)
        {
            itemDedication[i] = DataController.GetListItemBagByID(GameManager.idItemUpgrade[i]);
            if (itemDedication[i].TypeOfItem < 11)
            {
                percentSuccess += pointbaseUpgrade[3] + (itemDedication[i].LevelItem - 1) * pointlevelUpgrade[3];
            }
            else if (itemDedication[i].TypeOfItem < 19)
            {
                percentSuccess += pointbaseUpgrade[2] + (itemDedication[i].LevelItem - 1) * pointlevelUpgrade[2];
            }
            else if (itemDedication[i].TypeOfItem < 27)
            {
                percentSuccess += pointbaseUpgrade[1] + (itemDedication[i].LevelItem - 1) * pointlevelUpgrade[1];
            }
            else
            {
                percentSuccess += pointbaseUpgrade[0] + (itemDedication[i].LevelItem - 1) * pointlevelUpgrade[0];
            }
            GameObject _itemupgrade = Instantiate(ItemPrefab);
            // Puts the new view under the slot's background. DeleteChild at the start removes the
            // previous view.
            _itemupgrade.transform.parent = BG_ItemDedication[i].transform;
            _itemupgrade.transform.localPosition = Vector3.zero;
            _itemupgrade.GetComponent<InfoItemController>().SetData(itemDedication[i]);
            countItem++;
        }
        Debug.Log(percentSuccess + " - " + maxPointSuccess);
    }
    void DeleteChild()
    {
        for (int i = 0; i < BG_ItemDedication.Length; i++)
        {
            // Only the first child of each slot is destroyed.
            if (BG_ItemDedication[i].transform.childCount > 0)
            {
                Destroy(BG_ItemDedication[i].transform.GetChild(0).gameObject);
            }
        }

    }
    void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        // Clears the shared id list before handing the item back and destroying this screen.
        SetIDItem();
        _InfoEquip.GetComponent<InfoEquipItemController>().AfterCloseUpgrade(item);
        Destroy(gameObject);
    }
    void SetIDItem()
    {
        GameManager.idItemUpgrade.Clear();
    }
    void ShowNotifice(int _type)
    {
        // Spawns the notice in front at z -4. The type codes used here are 2 for too few items, 4
        // for the level cap, 5 for too few coins, 6 for too few diamonds and 14 for a failed roll.
        GameObject _noti = Instantiate(Noti, new Vector3(transform.position.x, 0, -4), Quaternion.identity);
        _noti.GetComponent<NotificeController>().type = _type;
    }
}
