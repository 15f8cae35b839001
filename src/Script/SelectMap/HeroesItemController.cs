/*
 * Hero card with six equipment slots. checkHeroes fills the header: battle marker, level, name,
 * star frame and icon. Unlocked heroes then have their bag read from DataController, with one item
 * view placed in each slot whose ID is not -1. Locked heroes have every slot background hidden.
 * SetItemInHeroesBag is public and clears the slots before rebuilding.
 */
using UnityEngine;

public class HeroesItemController : MonoBehaviour {
    public int idHr;

    public tk2dSprite spriteFrame, spriteHr;
    public tk2dTextMesh textMeshLevel, textMeshNameHero;

    public GameObject Item;
    public GameObject[] BG_Item;

    public GameObject battle;

    HeroesBag heroesBag;
    string[] nameFrame = new string[] { "Herosbg1", "Herosbg2", "Herosbg3", "Herosbg4", "Herosbg5" };

    /// <summary>
    /// Indexes 0 to 5 match bag fields IDItem1 to IDItem6 and BG_Item entries.
    /// </summary>
    ItemController[] item = new ItemController[6];

    // Use this for initialization
    void Start() {
        checkHeroes();
        if (GameManager.levelHero[idHr] > 0) {
            SetItemInHeroesBag();
        }
        else {
            SetItemWhenHeroesNotUnlock();
        }
    }

    void SetItemWhenHeroesNotUnlock() {
        for (int i = 0; i < BG_Item.Length; i++) {
            BG_Item[i].SetActive(false);
        }
    }

    public void checkHeroes() {
        for (int i = 0; i < 4; i++) {
            if (idHr == GameManager.allHeroBattle[i]) {
                battle.SetActive(true);
            }
        }
        if (GameManager.levelHero[idHr] >= 1) {
            textMeshLevel.text = GameManager.levelHero[idHr].ToString();

        }
        else {
            textMeshLevel.text = "1";
        }
        // Commit pushes the new text into the tk2d mesh, and it is done for both text meshes.
        textMeshLevel.Commit();
        textMeshNameHero.text = GameManager.nameHr[idHr];
        textMeshNameHero.Commit();

        spriteFrame.SetSprite(nameFrame[GameManager.levelStarHero[idHr] - 1]);
        spriteHr.SetSprite(GameManager.nameIconHr[idHr]);
    }

    public void SetItemInHeroesBag() {
        // Clearing first stops repeated calls from stacking item views in the same slot.
        DeleteChildInObject();

        heroesBag = DataController.GetListBagByIDHero(idHr);

        // -1 marks an empty slot. Example: an IDItem3 of -1 leaves BG_Item[2] without an item.
        if (heroesBag.IDItem1 != -1) {
            item[0] = DataController.GetListItemBagByID(heroesBag.IDItem1);
            InstanceItemBag(0);
        }
        if (heroesBag.IDItem2 != -1) {
            item[1] = DataController.GetListItemBagByID(heroesBag.IDItem2);
            InstanceItemBag(1);
        }
        if (heroesBag.IDItem3 != -1) {
            item[2] = DataController.GetListItemBagByID(heroesBag.IDItem3);
            InstanceItemBag(2);
        }
        if (heroesBag.IDItem4 != -1) {
            item[3] = DataController.GetListItemBagByID(heroesBag.IDItem4);
            InstanceItemBag(3);
        }
        if (heroesBag.IDItem5 != -1) {
            item[4] = DataController.GetListItemBagByID(heroesBag.IDItem5);
            InstanceItemBag(4);
        }
        if (heroesBag.IDItem6 != -1) {
            item[5] = DataController.GetListItemBagByID(heroesBag.IDItem6);
            InstanceItemBag(5);
        }
    }

    void InstanceItemBag(int id) {
        GameObject objItem = Instantiate(Item);
        objItem.transform.parent = BG_Item[id].transform;
        objItem.transform.localPosition = Vector3.zero;
        objItem.transform.localScale = Vector3.one;
        // Slot 0 keeps the prefab's scale, while slots 1 to 5 call SetScale.
        if (id != 0) {
            objItem.GetComponent<InfoItemController>().SetScale();
        }
        objItem.GetComponent<InfoItemController>().SetData(item[id]);
    }

    /// <summary>
    /// Only child 0 is destroyed, which matches the single item InstanceItemBag adds to each slot.
    /// </summary>
    void DeleteChildInObject() {
        for (int i = 0; i < BG_Item.Length; i++) {
            if (BG_Item[i].transform.childCount > 0) {
                Destroy(BG_Item[i].transform.GetChild(0).gameObject);
            }
        }
    }
}
