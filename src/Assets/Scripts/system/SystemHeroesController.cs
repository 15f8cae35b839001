/*
 * Drives a hero-list panel that opens with a scale tween. Clicking a hero spawns an InfoHeroes
 * panel for that hero, given a reference back to this object. During tutorial steps 4 and 5, an
 * arrow first points at the first hero board. Opening an info panel or closing this panel removes
 * that arrow. TutorialClose later re-points an arrow at the close button.
 */
using UnityEngine;
using DG.Tweening;

public class SystemHeroesController : MonoBehaviour
{
    public GameObject board;
    public BoxCollider btnclose;
    public GameObject[] boardHero;
    GameObject _tutorial;

    void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(tutorial);
    }

    void tutorial(){
        // The arrow is created only after the opening tween finishes. It is anchored on
        // boardHero[0].
        if(GameManager.Tutorial == 4 || GameManager.Tutorial == 5){
            _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
            _tutorial.transform.parent = transform;
            _tutorial.transform.position = new Vector3(boardHero[0].transform.position.x, boardHero[0].transform.position.y, -2);
            
            _tutorial.GetComponent<TutorialController>().SetArrow(0);
            _tutorial.GetComponent<TutorialController>()._target = gameObject;
        }
    }

    void OnclickHeroes(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int idbtn = uiitem.gameObject.GetComponent<IndexController>().index;
        checkHeroes(idbtn);
    }

    /// <summary>
    /// The info panel spawns at this panel's world position. It receives the hero id and a
    /// back-reference, so it can call SetHeroAgain later.
    /// </summary>
    public void checkHeroes(int idHr){
        GameObject _go = Instantiate(Resources.Load("SelectMap/InfoHeroes"), transform.position, Quaternion.identity) as GameObject;
        _go.GetComponent<InfoHeroesController>().idHr = idHr;
        _go.GetComponent<InfoHeroesController>().systemHero = gameObject;
        if(_tutorial != null){
            Destroy(_tutorial);
        }
    }
    
    /// <summary>
    /// Refreshes a single hero board by index through its HeroesInfoController.
    /// </summary>
    public void SetHeroAgain(int idH){
        boardHero[idH].GetComponent<HeroesInfoController>().checkHeroes();
    }

    public void OnclickClose(){
        AudioController.Instance.SoundButtonAll();
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);

        if(_tutorial != null){
            Destroy(_tutorial);
        }
    }

    void Delete(){
        Destroy(gameObject);
    }

    /// <summary>
    /// Overwrites _tutorial with a new arrow of style 1 on the close button. OnclickClose then
    /// destroys it together with the panel.
    /// </summary>
    public void TutorialClose(){
        
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = transform;
        _tutorial.transform.position = new Vector3(btnclose.gameObject.transform.position.x, btnclose.gameObject.transform.position.y, -2);    
        _tutorial.GetComponent<TutorialController>().SetArrow(1);
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }
}
