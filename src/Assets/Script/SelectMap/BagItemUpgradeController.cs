/*
 * Builds a scrollable grid, four per row, of the bag items whose isUse is 0. Each cell's
 * InfoItemController points back at this panel. OnclickOk asks the upgrade system to re-check its
 * dedication item, then removes the panel.
 */
using UnityEngine;

public class BagItemUpgradeController : MonoBehaviour {

    public tk2dUIScrollableArea Scroll;
    int count;
    ItemController item;
    public GameObject ItemBagUpgrade;

    public GameObject _SystemUpItem;

    public Transform BG_ItemUpgrade;

    // Use this for initialization
    void Start() {
        ShowItem();
    }

    void ShowItem() {
        for (int i = 0; i < DataController.ItemBags.Count; i++) {
            if (DataController.ItemBags[i].isUse == 0) {
                InstanceItem(i);
            }
        }
        // This rounds count / 4 up to whole rows. Example: 5 items give 2 rows and a content
        // length of 2.4.
        int numberline = (count + 3) / 4;
        Scroll.ContentLength = 1.2f * numberline;
    }

    void InstanceItem(int idB) {
        // count is the running slot index. Example: slot 5 lands in column 1, row 1, at local
        // position (1.8, -1.8).
        int hz = count % 4;
        int vz = count / 4;

        item = DataController.GetListItemBagByID(DataController.ItemBags[idB].ItemID);
        GameObject objInfo = Instantiate(ItemBagUpgrade);
        objInfo.transform.parent = BG_ItemUpgrade;
        objInfo.transform.localPosition = new Vector3(0.6f + 1.2f * hz, -0.6f - 1.2f * vz, 0);
        objInfo.transform.localScale = Vector3.one;
        objInfo.GetComponent<InfoItemController>()._Info = gameObject;
        objInfo.GetComponent<InfoItemController>().SetData(item);
        count++;
    }

    void OnclickOk() {
        AudioController.Instance.SoundButtonAll();
        _SystemUpItem.GetComponent<SystemUpgradeItemController>().checkInstanceItemDedication();
        Destroy(gameObject);
    }
}
