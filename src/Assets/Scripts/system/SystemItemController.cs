/*
 * Shows the hero item panel with a pop-in tween. Tapping a hero button opens an InfoEquipItem
 * panel for the hero whose index is on the button's IndexController, and only when that hero's
 * level is above zero. SetHeroesItemCon refreshes the bag display of one hero entry. Closing
 * shrinks the board and then destroys the panel.
 */
using UnityEngine;
using DG.Tweening;

public class SystemItemController : MonoBehaviour
{
    public GameObject board;
    public BoxCollider btnclose;
    public HeroesItemController[] HeroesItemCon;


    void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
    }

    void OnclickHeroes(tk2dUIItem uiitem){
        AudioController.Instance.SoundButtonAll();
        int idbtn = uiitem.gameObject.GetComponent<IndexController>().index;
        // Taps on heroes at level 0 are ignored apart from the button sound.
        if(GameManager.levelHero[idbtn] > 0){
            GameObject _go = Instantiate(Resources.Load("SelectMap/InfoEquipItem"), transform.position, Quaternion.identity) as GameObject;
            
            _go.GetComponent<InfoEquipItemController>().idHr = idbtn;
            _go.GetComponent<InfoEquipItemController>()._SystemItem = gameObject;
            _go.transform.position = transform.position;
        }
    }

    public void OnclickClose(){
        AudioController.Instance.SoundButtonAll();
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }

    void Delete(){
        Destroy(gameObject);
    }

    public void SetHeroesItemCon(int idHr){
        HeroesItemCon[idHr].SetItemInHeroesBag();
    }
}
