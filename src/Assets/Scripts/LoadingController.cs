/*
 * Runs a timed loading screen that slides a clipped progress bar, then opens the map-selection
 * scene or the gameplay scene. Start first zeroes the castle-wide and per-hero bonus totals in
 * GameManager. For gameplay loading it then walks every hero in the battle lineup, looks up each
 * equipped item and adds that item's level-based stats, scaled by a per-type multiplier, into
 * those totals. GetItem, SetItemBag and CheckDesFollowTypeItem run in that order and pass each
 * item's base stats through the equipBasic field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour
{
    public tk2dClippedSprite clipBar;
    float _MoveBar;
    public int typeOfLoading;//0 is load local; 1 is load Gameplay;

    /// <summary>
    /// Scratch fields reused on every loop pass: the bag of the hero being processed, the base
    /// stats for the current item's level and the current item.
    /// </summary>
    HeroesBag heroesBag;
    EquipmentBase equipBasic;
    ItemController item;
    /// <summary>
    /// Multiplier per item type, indexed by TypeOfItem; its 35 entries match types 0 to 34 in
    /// CheckDesFollowTypeItem, so a new type needs both a new entry here and a new case.
    /// </summary>
    float[] paramFollowItem = new float[] { 0.825f, 1.155f, 1.65f, 0.495f, 1.65f, 2.475f,1.65f,1.65f,1.65f, 0.825f,0.825f,0.65f, 
        0.65f, 0.65f, 1.3f, 1.3f, 0.65f, 1.3f, 0.65f, 1f, 1f, 1f, 1f, 0.75f, 1f, 0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f };

    // Use this for initialization
    void Start()
	{
		GameManager.isMSGamePlay = false;
		// WaitForSeconds uses scaled time, so a leftover timeScale of 0 would freeze the loading
		// coroutine; forcing 1 lets it advance.
		Time.timeScale = 1;
		// The totals below are only ever added to with +=, so they must be zeroed here or each
		// load would stack the previous load's equipment bonuses.
		GameManager.DefCastle = 0;
		GameManager.HPCastle = 0;
		GameManager.DodgeCastle = 0;
		GameManager.AtkCastle = 0;
		GameManager.RepelCastle = 0;
		// One loop clears all four per-hero arrays, so CritHeroes, ArmorPenetrationHeroes and
		// DesArmorHeroes must be at least as long as AtkHeroes.
		for (int i = 0; i < GameManager.AtkHeroes.Length; i++)
		{
			GameManager.AtkHeroes[i] = 0;
			GameManager.CritHeroes[i] = 0;
			GameManager.ArmorPenetrationHeroes[i] = 0;
			GameManager.DesArmorHeroes[i] = 0;
		}
		// EndLoading divides this by 100 for each of its 60 steps: 0.01665 per step, 0.999 in
		// total.
		_MoveBar = 1.665f;
		// The coroutine runs synchronously only up to its first WaitForSeconds, so GetItem below
		// completes before any scene is loaded.
		StartCoroutine(EndLoading());
		if (typeOfLoading == 1)
		{
			GetItem();
		}
	}
    IEnumerator EndLoading()
    {
        // 60 ticks of about 0.02 s give roughly 1.2 s of animation, followed by a 0.5 s pause
        // before the scene switch.
        for (int j = 0; j < 60; j++)
        {
            yield return new WaitForSeconds(0.02f);
            // Only x moves, by 0.01665 per step (about 0.5 after 30 steps); y is pinned to 0 and
            // the size to 1 by 1.
            clipBar.ClipRect = new Rect(clipBar.ClipRect.x + _MoveBar / 100, 0, 1, 1);
        }
        yield return new WaitForSeconds(0.5f);

        // Any typeOfLoading other than 0 or 1 still plays the bar but loads no scene.
        if (typeOfLoading == 0)
        {
            SceneManager.LoadScene("SelectMap");
        }
        else if (typeOfLoading == 1)
        {
            SceneManager.LoadScene("GamePlay");
        }
    }

    /// <summary>
    /// Entries of -1 in allHeroBattle are empty slots; every other entry is a hero ID, used both to
    /// fetch that hero's bag and as the index into GameManager's per-hero arrays. Each of the six
    /// item slots uses -1 for nothing equipped, and every equipped item is applied once, so items
    /// from different heroes all add into the shared castle totals.
    /// </summary>
    void GetItem()
    {
        for (int i = 0; i < GameManager.allHeroBattle.Length; i++)
        {
            if (GameManager.allHeroBattle[i] != -1)
            {
                heroesBag = DataController.GetListBagByIDHero(GameManager.allHeroBattle[i]);

                if (heroesBag.IDItem1 != -1)
                {
                    item = DataController.GetListItemBagByID(heroesBag.IDItem1);
                    SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
                }
                if (heroesBag.IDItem2 != -1)
                {
                    item = DataController.GetListItemBagByID(heroesBag.IDItem2);
                    SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
                }

                if (heroesBag.IDItem3 != -1)
                {
                    item = DataController.GetListItemBagByID(heroesBag.IDItem3);
                    SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
                }
                if (heroesBag.IDItem4 != -1)
                {
                    item = DataController.GetListItemBagByID(heroesBag.IDItem4);
                    SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
                }
                if (heroesBag.IDItem5 != -1)
                {
                    item = DataController.GetListItemBagByID(heroesBag.IDItem5);
                    SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
                }
                if (heroesBag.IDItem6 != -1)
                {
                    item = DataController.GetListItemBagByID(heroesBag.IDItem6);
                    SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
                }
            }
        }
    }

    /// <summary>
    /// equipBasic must be loaded before the switch reads it; otherwise CheckDesFollowTypeItem would
    /// apply the previous item's stats.
    /// </summary>
    void SetItemBag(int level, int typeItem, int idHero)
    {
        equipBasic = ReadDataController.ds.GetEquipmentBaseAtLevel(level);
        CheckDesFollowTypeItem(typeItem, idHero);
    }

    /// <summary>
    /// Castle totals are shared by all heroes, while the Heroes arrays are indexed by idHr. Types
    /// outside 0 to 34 match no case and add nothing. Example: type 2 has multiplier 1.65, so addHp
    /// 100 and attack 40 add 165 to HPCastle and 66 to that hero's attack.
    /// </summary>
    void CheckDesFollowTypeItem(int type, int idHr)
    {
        switch (type)
        {
            case 0:
                GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
                GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
                break;
            case 1:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                GameManager.DesArmorHeroes[idHr] += equipBasic.defense * paramFollowItem[type];
                break;
            case 2:
                GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                break;
            case 3:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                break;
            case 4:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                break;
            case 5:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                break;
            case 6:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                break;
            case 7:
                GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
                break;
            case 8:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                break;
            case 9:
                // Types 9 and 25 add the same scaled attack both to the castle total and to the
                // hero.
                GameManager.AtkCastle += equipBasic.attack * paramFollowItem[type];
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                break;
            case 10:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
                break;
            case 11:
                GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
                GameManager.AtkCastle += equipBasic.attack * paramFollowItem[type];
                break;
            case 12:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
                GameManager.DesArmorHeroes[idHr] += equipBasic.defense * paramFollowItem[type];
                break;
            case 13:
                GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
                GameManager.DodgeCastle += equipBasic.avoid * paramFollowItem[type];
                break;
            case 14:
                GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
                break;
            case 15:
                GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
                break;
            case 16:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                GameManager.CritHeroes[idHr] += equipBasic.critrate * paramFollowItem[type];
                break;
            case 17:
                GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
                break;
            case 18:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
                break;
            case 19:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                break;
            case 20:
                GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
                break;
            case 21:
                // Repel types 21, 29 and 34 are fed from the armorpenetration stat.
                GameManager.RepelCastle += equipBasic.armorpenetration * paramFollowItem[type];
                break;
            case 22:
                GameManager.DesArmorHeroes[idHr] += equipBasic.defense * paramFollowItem[type];
                break;
            case 23:
                GameManager.CritHeroes[idHr] += equipBasic.critrate * paramFollowItem[type];
                break;
            case 24:
                GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
                break;
            case 25:
                GameManager.AtkCastle += equipBasic.attack * paramFollowItem[type];
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                break;
            case 26:
                GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
                break;
            case 27:
                GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
                break;
            case 28:
                GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
                break;
            case 29:
                GameManager.RepelCastle += equipBasic.armorpenetration * paramFollowItem[type];
                break;
            case 30:
                GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
                break;
            case 31:
                GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
                break;
            case 32:
                GameManager.CritHeroes[idHr] += equipBasic.critrate * paramFollowItem[type];
                break;
            case 33:
                GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
                break;
            case 34:
                GameManager.RepelCastle += equipBasic.armorpenetration * paramFollowItem[type];
                break;
        }
    }
}
