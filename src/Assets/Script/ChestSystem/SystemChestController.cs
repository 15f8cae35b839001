/*
 * Shows a chest-purchase board that scales in from a tenth of its size, then places a tutorial
 * arrow if the tutorial is at step 1. Buying chest idC charges price[idC] diamonds, or nothing at
 * tutorial step 1, and spawns a bonus chest linked back to this object. Too few diamonds shows
 * notification type 6 instead. Every 3 seconds ChangeBgHero slides one of three hero backgrounds
 * out to the left and the next one in. SetPosBGHero then parks the background due in next at x =
 * 7.
 */
using UnityEngine;
using DG.Tweening;

public class SystemChestController : MonoBehaviour {
    public GameObject board;
    public BoxCollider btnclose;
    public GameObject BGHero1, BGHero2, BGHero3, curPage;
    public Transform pointOneTime, pointClose;

    int idHr;
    GameObject _tutorial;
    public GameObject _SelectMapCon;
    public GameObject Noti;

    /// <summary>
    /// Chest index 0 costs 180 and index 1 costs 1500. Any other index throws, because price[idC]
    /// is read before the tutorial check.
    /// </summary>
    int[] price = new int[] { 180, 1500 };

    void Start() {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // The tutorial arrow is created only once the 0.5 s open tween has finished.
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(tutorial1);

        // Starts the rotation loop. ChangeBgHero schedules itself again each time, so it keeps
        // running for as long as this object exists.
        Invoke("ChangeBgHero", 3f);
    }
    void tutorial1() {
        if (GameManager.Tutorial == 1) {
            _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
            _tutorial.transform.parent = transform;
            _tutorial.transform.position = new Vector3(pointOneTime.position.x, pointOneTime.position.y, -2);
            // Arrow variant 0 at pointOneTime is used here, while tutorialClose uses variant 1 at
            // pointClose, both at depth -2.
            _tutorial.GetComponent<TutorialController>().SetArrow(0);
            _tutorial.GetComponent<TutorialController>()._target = gameObject;
        }
    }
    public void tutorialClose() {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = transform;
        _tutorial.transform.position = new Vector3(pointClose.position.x, pointClose.position.y, -2);
        _tutorial.GetComponent<TutorialController>().SetArrow(1);
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }
    public void OnclickClose() {
        // Disabling the close collider first stops a second tap from starting another shrink tween
        // and a second Delete.
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
        // At tutorial step 2, closing removes the arrow and passes the tutorial on to the
        // select-map controller's tutorial3.
        if (GameManager.Tutorial == 2) {
            if (_tutorial != null) {
                Destroy(_tutorial);
            }
            _SelectMapCon.GetComponent<SelectMapController>().tutorial3();
        }
    }
    void Delete() {
        Destroy(gameObject);
    }
    /// <summary>
    /// This is a tk2d UI callback. The chest index comes from the IndexController on the tapped
    /// item.
    /// </summary>
    void OnclickOpen(tk2dUIItem uiitem) {
        checkChest(uiitem.gameObject.GetComponent<IndexController>().index);
    }

    public void checkChest(int idC) {
        // Example: with 200 diamonds, idC 0 passes and leaves 20, while idC 1 fails and shows
        // notification 6. At tutorial step 1 the check always passes and nothing is deducted.
        if (GameManager.totalDiamond >= price[idC] || GameManager.Tutorial == 1) {
            if (GameManager.Tutorial != 1) {
                GameManager.totalDiamond -= price[idC];
            }
            GameObject objBns = (GameObject)Instantiate(Resources.Load("SelectMap/BonusChest"), transform.position, Quaternion.identity);
            objBns.GetComponent<BonusChestController>().systemChest = gameObject;
            objBns.GetComponent<BonusChestController>().numberItem = idC;
        } else {
            ShowNotifice(6);
        }
        // The arrow is removed whether or not the purchase went through.
        if (_tutorial != null) {
            Destroy(_tutorial);
        }
    }
    void ShowNotifice(int _type) {
        GameObject objNoti = Instantiate(Noti, new Vector3(transform.position.x, 0, -4), Quaternion.identity);
        objNoti.GetComponent<NotificeController>().type = _type;
    }
    /// <summary>
    /// idHr % 3 picks the pair. At 1, hero 1 leaves and hero 2 enters; at 2, hero 2 leaves and hero
    /// 3 enters; at 0, hero 3 leaves and hero 1 enters. curPage moves to 0, 0.2 or -0.2.
    /// </summary>
    void ChangeBgHero() {
        idHr += 1;
        if (idHr % 3 == 1) {
            BGHero1.transform.DOLocalMoveX(-7, 0.5f).SetEase(Ease.Linear).OnComplete(SetPosBGHero);
            BGHero2.transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.Linear);
            curPage.transform.DOLocalMoveX(0 , 0.25f).SetEase(Ease.Linear);
        }
        else if (idHr % 3 == 2) {
            BGHero2.transform.DOLocalMoveX(-7, 0.5f).SetEase(Ease.Linear).OnComplete(SetPosBGHero);
            BGHero3.transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.Linear);
            curPage.transform.DOLocalMoveX(0.2f, 0.25f).SetEase(Ease.Linear);
        }
        else {
            BGHero3.transform.DOLocalMoveX(-7, 0.5f).SetEase(Ease.Linear).OnComplete(SetPosBGHero);
            BGHero1.transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.Linear);
            curPage.transform.DOLocalMoveX(-0.2f, 0.25f).SetEase(Ease.Linear);
        }
        Invoke("ChangeBgHero", 3f);
    }

    /// <summary>
    /// This runs 0.5 s after the increment, and idHr does not change again for 3 s. Example: at
    /// idHr 1, BGHero3 is moved to x 7, ready to enter when idHr reaches 2.
    /// </summary>
    void SetPosBGHero() {
        switch (idHr % 3) {
            case 0:
                BGHero2.transform.localPosition = new Vector3(7, 0, 0);
                break;
            case 1:
                BGHero3.transform.localPosition = new Vector3(7, 0, 0);
                break;
            case 2:
                BGHero1.transform.localPosition = new Vector3(7, 0, 0);
                break;
        }
    }
}
