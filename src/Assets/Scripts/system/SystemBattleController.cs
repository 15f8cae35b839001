/*
 * Drives a battle-setup panel where the player fills four battle slots with heroes and then starts
 * the battle scene. Picks and removals write hero ids into the shared GameManager.allHeroBattle
 * array, where -1 marks an empty slot. checkPicked redraws the slots and the per-hero tick marks
 * from that array. The panel opens with a scale tween, and a tutorial arrow is created only once
 * that tween finishes. SetPack hides packs already unlocked through GameManager.key_Pack and
 * recentres what remains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SystemBattleController : MonoBehaviour
{
    public GameObject board;
    public BoxCollider btnclose;
    public GameObject[] imageTickUnit;
    public GameObject[] UnitSelected;

    GameObject _tutorial;
    public Transform pointHeroWin;
    public Transform pointHeroZeus;
    public Transform pointBattle;

    public GameObject[] Packs;

    /// <summary>
    /// Shrinks the board to 0.1 and grows it back with OutBack over 0.5 s. SetTutorial runs from
    /// OnComplete, so the arrow is placed against the full-size board. checkPicked restores slots
    /// picked in earlier visits from GameManager state.
    /// </summary>
    void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(SetTutorial);
        checkPicked();

        SetPack();    
    }

    /// <summary>
    /// Only tutorial steps 0 and 2 spawn an arrow. Any other step leaves _tutorial null, and
    /// CheckPickHero tests for that before moving it.
    /// </summary>
    void SetTutorial(){
        if(GameManager.Tutorial == 0){
            tutorial1();
        } else if(GameManager.Tutorial == 2){
            tutorial2();
        }
    }

    void tutorial1(){
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = transform;
        // The arrow sits at the anchor's x and y, with z fixed at -2 rather than taken from the
        // anchor.
        _tutorial.transform.position = new Vector3(pointHeroWin.position.x, pointHeroWin.position.y, -2);
        
        _tutorial.GetComponent<TutorialController>().SetArrow(0);
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }

    void tutorial2(){
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = transform;
        _tutorial.transform.position = new Vector3(pointHeroZeus.position.x, pointHeroZeus.position.y, -2);
        
        _tutorial.GetComponent<TutorialController>().SetArrow(0);
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }

    void OnclickPickHero(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        // IndexController.index here is a hero id, used both into imageTickUnit and checkSound.
        int idbtn = uiitem.gameObject.GetComponent<IndexController>().index;
        CheckPickHero(idbtn);
    }

    void OnclickPackMirana(){
        Debug.Log("a");
        AudioController.Instance.SoundButtonAll();
        LoadResourcePack("packMirana");
    }

    void OnclickPackMiss(){
        Debug.Log("b");
        AudioController.Instance.SoundButtonAll();
        LoadResourcePack("packMiss");
    }

    /// <summary>
    /// The prefab is parented to this panel's parent rather than to the panel itself. Its x and y
    /// are zeroed and its prefab z is kept. It is also given a reference back to this panel.
    /// </summary>
    void LoadResourcePack(string _name){
        GameObject _go = Instantiate(Resources.Load("SelectMap/"+_name)) as GameObject;
        _go.GetComponent<SystemPackController>()._SelectMapCon = gameObject;
        _go.transform.parent = transform.parent;
        _go.transform.localPosition = new Vector3(0, 0, _go.transform.localPosition.z);
    }
    
    /// <summary>
    /// Toggles a hero. If the hero already holds a slot, that slot is emptied. Otherwise the hero
    /// takes the first empty slot. Example: allHeroBattle {3,-1,-1,-1} with idbtn 5 gives
    /// {3,5,-1,-1}; calling again with 5 gives {3,-1,-1,-1}.
    /// </summary>
    public void CheckPickHero(int idbtn){
        bool checkHero = false;
        for (int i = 0; i < 4; i++)
        {
            if(GameManager.allHeroBattle[i] == idbtn){
                GameManager.allHeroBattle[i] = -1;
                UnitSelected[i].gameObject.SetActive(false);
                imageTickUnit[idbtn].SetActive(false);
                checkHero = true;
                break;
            }
        }
        // When all four slots are full and the hero is not among them, nothing changes and no
        // voice plays.
        if(!checkHero){
            for (int i = 0; i < 4; i++)
            {
                if(GameManager.allHeroBattle[i] == -1){
                    checkSound(idbtn);
                    GameManager.allHeroBattle[i] = idbtn;
                    imageTickUnit[idbtn].SetActive(true);
                    break;
                }
            }
        }


        // checkPicked only switches slots on and refreshes their HeroesSelectedController. A slot
        // cleared above stays off because it is now -1.
        checkPicked();
        
        // Any click, including a removal, moves the arrow to the battle button and switches it to
        // arrow style 1.
        if((GameManager.Tutorial == 0 || GameManager.Tutorial == 2) && _tutorial != null){
            _tutorial.GetComponent<TutorialController>().SetArrow(1);
            _tutorial.transform.position = new Vector3(pointBattle.position.x, pointBattle.position.y, -2);
        }
    }

    /// <summary>
    /// First pass hides each pack whose key is above 0 and counts the rest. Example: key_Pack {1,0}
    /// hides Packs[0] with count 1. The second pass then centres Packs[1] at x 0.
    /// </summary>
    public void SetPack(){
        int count = 0;
        for (int i = 0; i < GameManager.key_Pack.Length; i++)
        {
            if(GameManager.key_Pack[i] > 0){
                Packs[i].SetActive(false);
            } else {
                count++;
            }
        }

        for (int i = 0; i < GameManager.key_Pack.Length; i++)
        {
            // When exactly one pack remains, it is centred horizontally, keeping its y and setting
            // z to 0. When none remain, the board drops to y -0.3. An empty key_Pack runs no
            // iteration, so the board stays put.
            if(count == 1){
                if(GameManager.key_Pack[i] <= 0){
                    Packs[i].transform.localPosition = new Vector3(0, Packs[i].transform.localPosition.y, 0);
                    break;
                }
            } else if(count == 0){
                board.transform.localPosition = new Vector3(0, -0.3f, 0);
            }
        }
    }

    /// <summary>
    /// Hero ids 0 to 10 each map to one voice line; any other id plays nothing.
    /// </summary>
    void checkSound(int idHero){
        switch(idHero){
            case 0:
                AudioController.Instance.SoundVoiceWin();
                break;
            case 1:
                AudioController.Instance.SoundVoiceZeus();
                break;
            case 2:
                AudioController.Instance.SoundVoiceRexxa();
                break;
            case 3:
                AudioController.Instance.SoundVoiceMirana();
                break;
            case 4:
                AudioController.Instance.SoundVoiceYur();
                break;
            case 5:
                AudioController.Instance.SoundVoicePanda();
                break;
            case 6:
                AudioController.Instance.SoundVoiceMiss();
                break;
            case 7:
                AudioController.Instance.SoundVoiceRylai();
                break;
            case 8:
                AudioController.Instance.SoundVoiceOmni();
                break;
            case 9:
                AudioController.Instance.SoundVoiceDemon();
                break;
            case 10:
                AudioController.Instance.SoundVoiceTraxex();
                break;
        }
    }

    void checkPicked(){
        for (int i = 0; i < 4; i++)
        {
            if(GameManager.allHeroBattle[i] != -1){
                UnitSelected[i].gameObject.SetActive(true);
                UnitSelected[i].gameObject.GetComponent<HeroesSelectedController>().SetHeroesSelected();
                imageTickUnit[GameManager.allHeroBattle[i]].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Here the index is a slot number from 0 to 3, not a hero id. The hero's tick is looked up
    /// through the slot before the slot is cleared.
    /// </summary>
    void OnclickHeroesSelected(tk2dUIItem uiitem){
        AudioController.Instance.SoundButtonAll();
        int idbtn = uiitem.gameObject.GetComponent<IndexController>().index;
        imageTickUnit[GameManager.allHeroBattle[idbtn]].SetActive(false);
        GameManager.allHeroBattle[idbtn] = -1;
        UnitSelected[idbtn].gameObject.SetActive(false);
    }

    public void OnclickClose(){
        AudioController.Instance.SoundButtonAll();
        // Disabling the close collider stops repeated clicks from restarting the shrink tween. The
        // panel is destroyed only after the tween completes.
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }

    void Delete(){
        Destroy(gameObject);
    }

    public void OnclickStart(){
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(LoadScene());
    }

	/// <summary>
	/// Waits 0.2 s before replacing the scene with LoadingGamePlay. The picks persist because they
	/// live in GameManager's static array.
	/// </summary>
	IEnumerator LoadScene()
	{
		yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene("LoadingGamePlay");
	}
}
