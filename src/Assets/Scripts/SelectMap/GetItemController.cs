/*
 * Grows a board in with a scale tween on start, and shrinks it before destroying the whole object
 * on close. Buying spends 3000 diamonds from the shared GameManager total and spawns a bonus
 * prefab at this position; with fewer diamonds it spawns a notification of type 6 instead.
 */
using UnityEngine;
using DG.Tweening;

public class GetItemController : MonoBehaviour {

    public GameObject board;
    public BoxCollider btnclose;
    GameObject _tutorial;

    public GameObject _SelectMapCon;

    public GameObject Noti;

    void Start() {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
    }

    public void OnclickClose() {
        // Turning off the close collider stops a second tap from starting another shrink tween
        // before Delete runs.
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }

    void Delete() {
        Destroy(gameObject);
    }

    void OnclickGetItem() {
        if (GameManager.totalDiamond >= 3000) {
            GameManager.totalDiamond -= 3000;
            Instantiate(Resources.Load("SelectMap/BonusGetItem"),transform.position, Quaternion.identity);
        }
        else {
            ShowNotifice(6);
        }
    }

    void ShowNotifice(int _type) {
        GameObject objNoti = Instantiate(Noti, new Vector3(transform.position.x, 0, -4), Quaternion.identity);
        objNoti.GetComponent<NotificeController>().type = _type;
    }
}
