/*
 * Drives the castle upgrade panel. Start pops the board in with a half-second scale tween and
 * fills the stat texts from the grade table for the current castle level and the next one.
 * OnclickUpgrade spends coins to raise GameManager.levelCastle, reruns SetCastle and calls
 * SetCastlePointRed on the map controller. In tutorial step 3 an arrow is placed on the upgrade
 * button once the pop-in ends. In step 4 it moves to the close button after an upgrade tap, and
 * closing hands the tutorial on through tutorial5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SystemCastleController : MonoBehaviour
{
    public GameObject board;
    public GameObject _SelectMapCon;
    public GameObject Next;
    public BoxCollider btnclose;
    public tk2dTextMesh textMeshLevelCastle;
    public tk2dTextMesh[] textMeshInfoCastle;
    public tk2dTextMesh[] textMeshIncrease;
    public tk2dTextMesh textMeshPrice;

    public Transform PosEff;
    public Transform btnUpgrade;
    TownGrade InfoCastleNow;
    TownGrade InfoCastleAfter;
    /// <summary>
    /// Coin cost of the next level, taken by SetCastle from the next grade's gold; at level 100 it
    /// keeps its previous value, but the level check in OnclickUpgrade stops it from being charged.
    /// </summary>
    int price;

    GameObject _tutorial;
    public GameObject Noti;

    void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // tutorial1 is chained to the tween's completion, so the arrow appears after the pop-in
        // instead of during it.
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(tutorial1);

        SetCastle();
    }

    void tutorial1(){

        if(GameManager.Tutorial == 3){
            _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
            _tutorial.transform.parent = transform;
            _tutorial.transform.position = new Vector3(btnUpgrade.position.x, btnUpgrade.position.y, -2);
            
            _tutorial.GetComponent<TutorialController>().SetArrow(0);
            _tutorial.GetComponent<TutorialController>()._target = gameObject;
        }


    }

    public void SetCastle(){
        InfoCastleNow = ReadDataController.ds.GetTownGradeAtLevel(GameManager.levelCastle);

        if(GameManager.levelCastle < 100){
            InfoCastleAfter = ReadDataController.ds.GetTownGradeAtLevel(GameManager.levelCastle+1);
            price = InfoCastleAfter.gold;
            textMeshPrice.text = price.ToString();
        } else {
            // At the cap the "after" grade is the same as the current one, so each increase text
            // reads "+0" and the Next object is hidden.
            InfoCastleAfter = ReadDataController.ds.GetTownGradeAtLevel(100);
            textMeshPrice.text = "Max level";
            Next.SetActive(false);
        }

        textMeshPrice.Commit();



        textMeshLevelCastle.text = "Lv:"+GameManager.levelCastle;
        textMeshLevelCastle.Commit();
        
        textMeshInfoCastle[0].text = InfoCastleNow.attack.ToString();
        textMeshInfoCastle[1].text = InfoCastleNow.defense.ToString();
        textMeshInfoCastle[2].text = InfoCastleNow.maxhp.ToString();

        textMeshIncrease[0].text = "+"+(InfoCastleAfter.attack - InfoCastleNow.attack);
        textMeshIncrease[1].text = "+"+(InfoCastleAfter.defense - InfoCastleNow.defense);
        textMeshIncrease[2].text = "+"+(InfoCastleAfter.maxhp - InfoCastleNow.maxhp);

        // One index walks both arrays, so textMeshIncrease needs at least as many entries as
        // textMeshInfoCastle.
        for (int i = 0; i < textMeshInfoCastle.Length; i++)
        {
            textMeshInfoCastle[i].Commit();
            textMeshIncrease[i].Commit();
        }
    }

    public void OnclickClose(){
        AudioController.Instance.SoundButtonAll();
        // Disabling the collider stops a second tap from starting another shrink while the first
        // is running.
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
        if(GameManager.Tutorial == 4){
            _SelectMapCon.GetComponent<SelectMapController>().tutorial5();
            if(_tutorial != null){
                Destroy(_tutorial);
            }
            
        }
    }

    void Delete(){
        Destroy(gameObject);
    }

    public void OnclickUpgrade(){
        AudioController.Instance.SoundButtonAll();
        if(GameManager.levelCastle < 100){
            // Castle level is capped at four above key_stage: with key_stage 2, a castle at level
            // 6 gets notification 0, while one at level 5 can still be upgraded if totalCoin
            // covers price.
            if(GameManager.levelCastle < GameManager.key_stage+4){
                if(GameManager.totalCoin >= price){
                    AudioController.Instance.SoundSuccess();
                    GameManager.totalCoin -= price;
                    GameManager.levelCastle++;
                    SetCastle();

                    _SelectMapCon.GetComponent<SelectMapController>().SetCastlePointRed();
                    Instantiate(Resources.Load("Effect/EffUpTown"), PosEff.position, Quaternion.identity);
                } else {
                    ShowNotifice(5);
                }
            } else {
                ShowNotifice(0);

            }
        }
        if(GameManager.Tutorial == 4){
            _tutorial.GetComponent<TutorialController>().SetArrow(1);
            _tutorial.transform.position = new Vector3(btnclose.gameObject.transform.position.x, btnclose.gameObject.transform.position.y, -2);
        }
    }

    void ShowNotifice(int _type){
        GameObject _go = Instantiate(Noti, new Vector3(transform.position.x, 0, -4), Quaternion.identity);
        _go.GetComponent<NotificeController>().type = _type;
    }
}
