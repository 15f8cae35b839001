/*
 * Bag panel that lists unused items of one category in a four-column grid, shows details for a
 * picked item and equips it onto a hero. On Start it walks DataController.ItemBags, makes one
 * ItemBag cell per matching item and sizes the scroll area to the rows used. ShowInfoItem fills
 * the info view and keeps the item and its ID. OnclickEquip then writes that ID into the hero slot
 * chosen by typeBox, marks the item used, asks the InfoEquip panel to refresh and destroys this
 * panel. Item type indexes several tables: icon names, stat multipliers and the GameManager name
 * and description arrays.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SystemBagItemController : MonoBehaviour
{
    public GameObject ItemBag;
    public GameObject Info;
    public GameObject Selected;
    public GameObject _InfoEquip;
    public Transform BG_Item;
    public tk2dSprite spriteBG;
    public tk2dSprite SpriteIconInfo;
    public tk2dSprite[] starsInfo;
    public tk2dTextMesh textMeshDesItemInfo;
    public tk2dTextMesh textMeshNameItemInfo;
    public tk2dUIScrollableArea Scroll;

    private ItemController item;
    private ItemController itemInfo;
    private EquipmentBase equipBasic;

    /// <summary>
    /// Hero whose slot receives the equipped item ID.
    /// </summary>
    public HeroesBag _heroesBag;
    /// <summary>
    /// Equip slot 0 to 5 for checkIDItemEquip. When listing, 0 shows types below 11 and any other
    /// value shows types 11 and up.
    /// </summary>
    public int typeBox;
    /// <summary>
    /// Cells made so far; also the next free grid slot.
    /// </summary>
    private int count;
    /// <summary>
    /// ItemID of the item last shown, written into the hero slot by OnclickEquip.
    /// </summary>
    private int id;

    /// <summary>
    /// Multiplier per item type 0 to 34 applied to base stats in CheckDesFollowTypeItem; 35
    /// entries, like nameSpriteWeapon.
    /// </summary>
    private float[] paramFollowItem =
    {
        0.825F, 1.155F, 1.65F, 0.495f, 1.65f, 2.475f, 1.65f, 1.65f, 1.65f, 0.825f, 0.825f, 0.650f, 0.650f, 0.650f,
        1.3f, 1.3f, 0.650f, 1.3f, 0.650f, 1, 1, 1, 1, 0.75f, 1, 0.65f, 0.65f, 0.65f, 0.65f, 0.65f, 0.65f, 0.65f,
        0.65f, 0.65f, 0.65f
    };

    /// <summary>
    /// Star sprite per tier, indexed by (LevelItem - 1) / 5.
    /// </summary>
    private string[] colorStar = {"eStar1", "eStar2", "eStar3", "eStar4"};

    /// <summary>
    /// Icon sprite name per item type 0 to 34.
    /// </summary>
    private string[] nameSpriteWeapon =
    {
        "meiken", "anmie", "bingyan", "fengkuangmianju", "tiantangzhiji", "shengjian", "yangdao",
        "xiwa", "suiguchui", "leishen", "shengzhezhigong", "kuangzhan", "hudie", "tiaozhantoujin", "molongzhixin",
        "qiangxi", "huiyao", "xianfengdun", "jingubang", "miyinchui", "huolizhiqiu", "shanbihufu", "sanhua", "zhenfen",
        "banjia", "shuijingjian", "biaoqiang", "yazhizhiren", "gongjizhizhua", "suozijia", "banshourenzhifu",
        "jiasushoutao", "xiaoji", "tieyitoukui", "yuandun"
    };


    void Start()
    {
        ShowItem();
    }

    private void ShowItem()
    {
        for (int i = 0; i < DataController.ItemBags.Count; i++)
        {
            // Only items with isUse 0 are listed; OnclickEquip sets it to 1, so equipped items
            // drop out.
            if (DataController.ItemBags[i].isUse == 0)
            {
                if (typeBox == 0)
                {
                    if (DataController.ItemBags[i].TypeOfItem < 11)
                    {
                        InstanceItem(i);
                    }
                }
                else
                {
                    if (DataController.ItemBags[i].TypeOfItem >= 11)
                    {
                        InstanceItem(i);
                    }
                }
            }
        }

        // Rows are rounded up and each is 1.2 units. Example: 9 items give (9 + 3) / 4 = 3 rows
        // and a content length of 3.6.
        int NumScroll = (count + 3) / 4;
        Scroll.ContentLength = 1.2f * NumScroll;
    }

    /// <summary>
    /// Places the cell at column count % 4 and row count / 4 on a 1.2-unit grid, offset by half a
    /// cell. Example: count 5 gives column 1, row 1, position (1.8, -1.8).
    /// </summary>
    private void InstanceItem(int idB)
    {
        int Colum = count % 4;
        int Row = count / 4;
        // The bag entry at idB only supplies the ItemID; the item shown comes from this lookup.
        item = DataController.GetListItemBagByID(DataController.ItemBags[idB].ItemID);
        GameObject _WeaponClone = Instantiate(ItemBag);
        _WeaponClone.transform.parent = BG_Item;
        _WeaponClone.transform.localPosition = new Vector3(0.6f + 1.2f * Colum, -0.6f - 1.2f * Row, 0);
        _WeaponClone.transform.localScale = Vector3.one;
        // The cell gets this panel as _Info before SetData runs.
        _WeaponClone.GetComponent<InfoItemController>()._Info = gameObject;
        _WeaponClone.GetComponent<InfoItemController>().SetData(item);
        count++;
    }

    /// <summary>
    /// Keeps the item and its ID for OnclickEquip and moves the Selected marker to Pos3. equipBasic
    /// must be loaded before CheckDesFollowTypeItem reads it.
    /// </summary>
    public void ShowInfoItem(ItemController _Item, Vector3 Pos3)
    {
        id = _Item.ItemID;
        itemInfo = _Item;
        Info.SetActive(true);
        Selected.SetActive(true);
        Selected.transform.position = Pos3;
        equipBasic = ReadDataController.ds.GetEquipmentBaseAtLevel(_Item.LevelItem);

        // Type indexes both the icon table here and GameManager.nameWeapon below.
        SpriteIconInfo.SetSprite(nameSpriteWeapon[_Item.TypeOfItem]);

        SetBg(_Item.TypeOfItem);
        CheckDesFollowTypeItem(_Item.TypeOfItem);

        textMeshNameItemInfo.text = GameManager.nameWeapon[_Item.TypeOfItem];
        textMeshNameItemInfo.Commit();

        // Levels split into groups of five: the tier picks the star colour and the remainder the
        // count, with 0 meaning 5. Example: level 7 gives tier 1 with 2 stars and level 10 tier 1
        // with 5; levels 1 to 20 span the four colours.
        int type = (_Item.LevelItem - 1) / 5;
        int star = _Item.LevelItem % 5;
        if (star == 0)
        {
            star = 5;
        }

        for (int i = 0; i < starsInfo.Length; i++)
        {
            if (i < star)
            {
                starsInfo[i].gameObject.SetActive(true);
                starsInfo[i].SetSprite(colorStar[type]);
            }
            else
            {
                starsInfo[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Uses id and itemInfo, so ShowInfoItem must have run first.
    /// </summary>
    void OnclickEquip()
    {
        AudioController.Instance.SoundButtonAll();
        checkIDItemEquip(typeBox);

        itemInfo.isUse = 1;
        _InfoEquip.GetComponent<InfoEquipItemController>().GetItemheroesAgain();
        Destroy(gameObject);
    }

    /// <summary>
    /// typeBox 0 to 5 maps to IDItem1 to IDItem6; other values change no slot.
    /// </summary>
    private void checkIDItemEquip(int type)
    {
        switch (type)
        {
            case 0:
                _heroesBag.IDItem1 = id;
                break;
            case 1:
                _heroesBag.IDItem2 = id;
                break;
            case 2:
                _heroesBag.IDItem3 = id;
                break;
            case 3:
                _heroesBag.IDItem4 = id;
                break;
            case 4:
                _heroesBag.IDItem5 = id;
                break;
            case 5:
                _heroesBag.IDItem6 = id;
                break;
        }
    }

    /// <summary>
    /// Closes without equipping; no bag or hero data is changed.
    /// </summary>
    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        Destroy(gameObject);
    }


    /// <summary>
    /// Each type fills its desWeapon template with one to three base stats scaled by that type's
    /// multiplier. Example: type 3 with attack 100 gives 100 × 0.495 = 49.5. A type outside 0 to 34
    /// leaves the old text, which is still committed.
    /// </summary>
    private void CheckDesFollowTypeItem(int type)
    {
        switch (type)
        {
            case 0:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.defense * paramFollowItem[type], equipBasic.addHp * paramFollowItem[type]);
                break;
            case 1:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type], equipBasic.defense * paramFollowItem[type]);
                break;
            case 2:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.addHp * paramFollowItem[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 3:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type]);
                break;
            case 4:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type]);
                break;
            case 5:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type]);
                break;
            case 6:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type]);
                break;
            case 7:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.defense * paramFollowItem[type]);
                break;
            case 8:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type]);
                break;
            case 9:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 10:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type], equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 11:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.addHp * paramFollowItem[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 12:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type], equipBasic.armorpenetration * paramFollowItem[type],
                    equipBasic.defense * paramFollowItem[type]);
                break;
            case 13:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.addHp * paramFollowItem[type], equipBasic.avoid * paramFollowItem[type]);
                break;
            case 14:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.addHp * paramFollowItem[type]);
                break;
            case 15:
                // Also writes the template and value to the console.
                print(GameManager.desWeapon[type] + " - " + equipBasic.defense * paramFollowItem[type]);
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.defense * paramFollowItem[type]);
                break;
            case 16:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type], equipBasic.critrate * paramFollowItem[type]);
                break;
            case 17:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.avoid * paramFollowItem[type]);
                break;
            case 18:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type], equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 19:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type]);
                break;

            case 20:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.addHp * paramFollowItem[type]);
                break;
            case 21:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 22:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.defense * paramFollowItem[type]);
                break;
            case 23:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.critrate * paramFollowItem[type]);
                break;
            case 24:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.defense * paramFollowItem[type]);
                break;
            case 25:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 26:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 27:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 28:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.attack * paramFollowItem[type]);
                break;
            case 29:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 30:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.addHp * paramFollowItem[type]);
                break;
            case 31:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 32:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.critrate * paramFollowItem[type]);
                break;
            case 33:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.defense * paramFollowItem[type]);
                break;
            case 34:
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],
                    equipBasic.armorpenetration * paramFollowItem[type]);
                break;
        }

        textMeshDesItemInfo.Commit();
    }

    /// <summary>
    /// Background by type band: 0 to 10, 11 to 18, 19 to 26, then 27 and up.
    /// </summary>
    private void SetBg(int type)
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
