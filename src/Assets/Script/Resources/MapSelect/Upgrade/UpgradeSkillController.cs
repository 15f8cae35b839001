/*
 * Shows one hero's three skills with icons, names, descriptions, levels and coin prices, and
 * spends coins to raise a skill level. Start caps skill levels at half the hero's level, pops the
 * board in, fills the labels and fetches the price entries. The click handler reads those cached
 * entries, so SetPriceUpgradeSkill has to run before any upgrade. The three skill levels are
 * stored in the x, y and z of GameManager.levelSkilHero[idHr], one component per skill slot.
 */
using UnityEngine;
using DG.Tweening;
public class UpgradeSkillController : MonoBehaviour {
    /// <summary>
    /// Index of the hero shown. It selects the row in nameSkills and desSkills, the sprite names
    /// and every per-hero GameManager array used here.
    /// </summary>
    public int idHr;
    public GameObject board;
    public GameObject _InfoHeroes;
    public GameObject[] lockSkills;
    public GameObject Noti;
    public BoxCollider btnclose;
    public BoxCollider[] btnUpgrade;
    public tk2dSprite[] spriteSkill;
    public tk2dTextMesh[] nameSkill;
    public tk2dTextMesh[] textMeshLevelSkill;
    public tk2dTextMesh[] textMeshprice;
    public tk2dTextMesh[] textMeshDesSkill;
    /// <summary>
    /// These hold the price entries for the current level of slots 0, 1 and 2. Each slot reads its
    /// own gold field: skillgold1, skillgold2 or skillgold3.
    /// </summary>
    BuySkillRank _BuySkillRank1;
    BuySkillRank _BuySkillRank2;
    BuySkillRank _BuySkillRank3;
    /// <summary>
    /// Highest level any skill may reach; it is computed once in Start.
    /// </summary>
    int levelCanUpgrade;
    /// <summary>
    /// There is one row per hero, 11 rows in all, and each row holds three names in slot order x,
    /// y, z.
    /// </summary>
    string[][] nameSkills = new string[][] { new string[] {"Elunes Arrow", "Purification", "Powershot" },
                                                    new string[] {"Power of God", "Electrostatic Field", "Wrath of Thor" },
                                                    new string[] {"Call of the Wild", "Inner Beast", "Wild Axes" },
                                                    new string[] {"Star Fall", "Power of the Moon", "Elenus Arrow" },
                                                    new string[] {"Blade Fury", "Blade Dance", "Omnislash" },
                                                    new string[] {"Wine Storm", "Drunken Master", "Flame Breath" },
                                                    new string[] {"Bullet Time", "Fortune Favors", "Bullet Rain" },
                                                    new string[] {"Crystal Nova", "Brilliance Aura", "Freezing Field" },
                                                    new string[] {"Guardian Angel", "Devotion Aura", "Baptism" },
                                                    new string[] {"Demonic Power", "Demon Breath", "Demon Chop" },
                                                    new string[] {"Dark Arrow Rain", "Marks Man Ship", "Frost Arrows" }
                                                };
    /// <summary>
    /// Uses the same layout as nameSkills, with the row chosen by idHr and the column by the skill
    /// slot.
    /// </summary>
    string[][] desSkills = new string[][] {  new string[] { "Shoot a straight arrow cause huge damage and repel to target enemy", "Increase her attack", "Cause huge damage and repel to target enemy"
                                                        },
                                                        new string[] { "Call thunder cause damage to all enemies", "Increase armor penetration of him", "Cause damage to all enemies in region and make them dizzy 3 seconds"
                                                        },
                                                        new string[] { "Call bear cause huge damage and repel to enemy",  "Increase crit chance of him", "Cause damage to all enemies with his range and make them dizzy 2 seconds"
                                                        },
                                                        new string[] { "Call star fall cause huge damage to all enemies", "Increase his attack and armor penetration", "Cause huge damage to all enemies and make them dizzy 3.5 seconds"
                                                        },
                                                        new string[] { "Cause huge damage many times with his range", "Increase his attack", "Cause huge damage to all enemies"
                                                        },
                                                        new string[] { "Cause huge damage with his range and make them dizzy 4 seconds", "Increase armor penetration of him", "Cause huge fire damage with his range"
                                                        },
                                                        new string[] { "Cause 10 times damage with his range", "Increase her attack and all the basic data rise 1.2 times", "Cause huge damage to all enemies and make them dizzy 2.5 seconds"
                                                        },
                                                        new string[] { "Cause huge damage and slow 50% speed in 3 seconds to all enemies in region", "Regain more energy", "Cause huge damage and slow 30% speed in 3 seconds to all enemies in region"
                                                        },
                                                        new string[] { "Restore HP of castle", "Increase armor of castle", "Cause huge damage with his range and make them dizzy 5 seconds"
                                                        },
                                                        new string[] { "Cause huge damage and repel to all enemies in region", "Increase attack speed", "Cause huge damage and repel to all enemies with his range"
                                                        },
                                                        new string[] { "Cause huge damage all enemies and make them dizzy for 2 seconds", "Increase her attack and armor penetration", "Cause huge damage and reduce 50% move speed in 4 seconds"
                                                        }
                                                    };
    // Use this for initialization
    void Start () {
        // Integer division rounds down, so a level 7 hero gives 3. Skills then stop at level 3,
        // and the cap is only recomputed when the panel starts again.
        levelCanUpgrade = GameManager.levelHero[idHr] / 2;
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        SetUpgrade();
        SetPriceUpgradeSkill();
    }
    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }
    void Delete()
    {
        Destroy(gameObject);
    }
    void OnclickUpgrade(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        // The IndexController on the clicked button picks the slot: 0 maps to x, 1 to y and 2 to z
        // of levelSkilHero.
        switch (uiitem.gameObject.GetComponent<IndexController>().index)
        {
            case 0:
                // The cap is checked before coins, so a capped skill shows notice 8 even when
                // coins are short. Notice 5 is shown when coins fall short of the price.
                if (GameManager.levelSkilHero[idHr].x < levelCanUpgrade)
                {
                    if (GameManager.totalCoin >= _BuySkillRank1.skillgold1)
                    {
                        AudioController.Instance.SoundSuccess();
                        // The cost comes from the entry fetched for the level before this
                        // increment. The next level's price is fetched by SetPriceUpgradeSkill at
                        // the end of the click.
                        GameManager.totalCoin -= _BuySkillRank1.skillgold1;
                        GameManager.levelSkilHero[idHr].x++;
                    }
                    else
                    {
                        ShowNotifice(5);
                    }
                }
                else
                {
                    ShowNotifice(8);
                }
                break;
            case 1:
                if (GameManager.levelSkilHero[idHr].y < levelCanUpgrade)
                {
                    if (GameManager.totalCoin >= _BuySkillRank2.skillgold2)
                    {
                        AudioController.Instance.SoundSuccess();
                        GameManager.totalCoin -= _BuySkillRank2.skillgold2;
                        GameManager.levelSkilHero[idHr].y++;
                    }
                    else
                    {
                        ShowNotifice(5);
                    }
                }
                else
                {
                    ShowNotifice(8);
                }
                break;
            case 2:
                if (GameManager.levelSkilHero[idHr].z < levelCanUpgrade)
                {
                    if (GameManager.totalCoin >= _BuySkillRank3.skillgold3)
                    {
                        AudioController.Instance.SoundSuccess();
                        GameManager.totalCoin -= _BuySkillRank3.skillgold3;
                        GameManager.levelSkilHero[idHr].z++;
                    }
                    else
                    {
                        ShowNotifice(5);
                    }     
                }
                else
                {
                    ShowNotifice(8);
                }
                break;
        }
        // This refresh runs after every branch, including failed ones, so the info panel, level
        // labels and prices follow GameManager's current values.
        _InfoHeroes.GetComponent<InfoHeroesController>().SettextAgain();
        SetUpgrade();
        SetPriceUpgradeSkill();
    }
    void SetPriceUpgradeSkill()
    {
        // Below level 50 the entry for the current level is fetched. At 50 or above the price
        // label is hidden and the previously held entry stays in place.
        if (GameManager.levelSkilHero[idHr].x < 50f)
        {
            _BuySkillRank1 = ReadDataController.ds.GetSkillAtLevel((int)GameManager.levelSkilHero[idHr].x);
        }
        else
        {
            textMeshprice[0].gameObject.SetActive(false);
        }
        if (GameManager.levelSkilHero[idHr].y < 50f)
        {
            _BuySkillRank2 = ReadDataController.ds.GetSkillAtLevel((int)GameManager.levelSkilHero[idHr].y);
        }
        else
        {
            textMeshprice[1].gameObject.SetActive(false);
        }
        if (GameManager.levelSkilHero[idHr].z < 50f)
        {
            _BuySkillRank3 = ReadDataController.ds.GetSkillAtLevel((int)GameManager.levelSkilHero[idHr].z);
        }
        else
        {
            textMeshprice[2].gameObject.SetActive(false);
        }
        // Prices are written into all three labels, including any label hidden above.
        textMeshprice[0].text = _BuySkillRank1.skillgold1.ToString();
        textMeshprice[1].text = _BuySkillRank2.skillgold2.ToString();
        textMeshprice[2].text = _BuySkillRank3.skillgold3.ToString();
        for (int i=0; i < textMeshprice.Length; i++)
        {
            textMeshprice[i].Commit();
        }
    }
    void SetUpgrade()
    {
        textMeshLevelSkill[0].text = "Lv: " + GameManager.levelSkilHero[idHr].x.ToString();
        textMeshLevelSkill[1].text = "Lv: " + GameManager.levelSkilHero[idHr].y.ToString();
        textMeshLevelSkill[2].text = "Lv: " + GameManager.levelSkilHero[idHr].z.ToString();
        // The fixed count of 3 matches the three columns of nameSkills and desSkills. The level
        // labels filled above are committed inside this loop.
        for (int i=0; i < 3; i++)
        {
            spriteSkill[i].SetSprite(GameManager.nameSpriteSkill[idHr][i]);
            nameSkill[i].text = nameSkills[idHr][i];
            nameSkill[i].Commit();
            textMeshDesSkill[i].text = desSkills[idHr][i];
            textMeshDesSkill[i].Commit();
            textMeshLevelSkill[i].Commit();
        }
        // Star thresholds 1, 3 and 5 unlock slots 0, 1 and 2 by hiding the lock cover and enabling
        // the button collider, so a 3-star hero opens the first two. Nothing here locks a slot
        // again.
        if (GameManager.levelStarHero[idHr] >= 1)
        {
            lockSkills[0].SetActive(false);
            btnUpgrade[0].enabled = true;
        }
        if (GameManager.levelStarHero[idHr] >= 3)
        {
            lockSkills[1].SetActive(false);
            btnUpgrade[1].enabled = true;
        }
        if (GameManager.levelStarHero[idHr] >= 5)
        {
            lockSkills[2].SetActive(false);
            btnUpgrade[2].enabled = true;
        }
    }
    void ShowNotifice(int _type)
    {
        // The notification spawns at the panel's x so it appears over this board, and z -4 places
        // it in front.
        GameObject _noti = Instantiate(Noti, new Vector3(transform.position.x, 0, -4), Quaternion.identity);
        _noti.GetComponent<NotificeController>().type = _type;
    }
}
