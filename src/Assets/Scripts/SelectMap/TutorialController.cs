/*
 * Each tap on the tutorial hand advances a state machine keyed by GameManager.Tutorial as the
 * chapter and GameManager.TutorialNoSave as the step. Every state calls one action on a component
 * of _target, so _target must carry the component that state expects. After each tap the hand's
 * collider stays off for 1.1 seconds. SetArrow sets a looping arrow bounce on either side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TutorialController : MonoBehaviour {

    public GameObject _target;
    public BoxCollider _box;

    public GameObject Arrow;
    private Tween _tween;

    void OnclickHandtutorial() {
        // This runs before the state checks, so every tap locks the collider for 1.1 seconds, even
        // a tap that matches no state.
        StartCoroutine(CloseBox());
        // Chapter 0 steps 0 to 2 pick stage 0, pick hero 0 and start the battle, each advancing
        // the step. Step 3 keeps its value, so further taps keep calling checkUseSkill(0).
        if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 0) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SelectMapController>().OnclickStage(0);
        }
        else if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 1) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SystemBattleController>().CheckPickHero(0);
        }
        else if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 2) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SystemBattleController>().OnclickStart();
        }
        else if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 3) {
            _target.GetComponent<UIGamePlayController>().checkUseSkill(0);
        }

        //Trở lại đến select map
        else if (GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 0) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SelectMapController>().LoadResource(5);
        }
        else if (GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 1) {
            GameManager.TutorialNoSave = 10;
            _target.GetComponent<SystemChestController>().checkChest(0);
        }
        else if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 10) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<BonusChestController>().OnclickOK();
        }
        else if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 11) {
            GameManager.TutorialNoSave = 0;
            _target.GetComponent<SystemChestController>().OnclickClose();
        }
        else if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 0) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SelectMapController>().OnclickStage(1);
        }
        else if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 1) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SystemBattleController>().CheckPickHero(1);
        }
        else if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 2) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SystemBattleController>().OnclickStart();
        }

        //Trở lại đến select map
        else if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 0) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SelectMapController>().LoadResource(3);
        }
        else if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 1) {
            GameManager.Tutorial += 1;
            GameManager.TutorialNoSave = 10;          
            _target.GetComponent<SystemCastleController>().OnclickUpgrade();
        }
        else if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 10) {
            GameManager.TutorialNoSave = 0;
            _target.GetComponent<SystemCastleController>().OnclickClose();
        }
        //Trở lại đến select map
        else if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 0) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SelectMapController>().LoadResource(0);
        }
        else if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 1) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SystemHeroesController>().checkHeroes(0);
        }
        else if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 2) {
            // The chapter becomes 5 while the step stays at 2, so the very next tap matches the
            // chapter 5 step 2 branch and calls OnclickEvolve.
            GameManager.Tutorial += 1;
            GameManager.TutorialNoSave = 2;
            _target.GetComponent<InfoHeroesController>().OnclickUpgradeLevelHr();
        }
        //Trở lại đến select map
        else if (GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 0) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SelectMapController>().LoadResource(0);
        }
        else if (GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 1) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<SystemHeroesController>().checkHeroes(0);
        }
        else if (GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 2) {
            // Evolving raises the chapter to 6 with step 10. The two chapter 6 taps then close the
            // hero info and hero list screens. Tutorial 10 matches no branch, so later taps only
            // run CloseBox.
            GameManager.Tutorial += 1;
            GameManager.TutorialNoSave = 10;
            _target.GetComponent<InfoHeroesController>().OnclickEvolve();
        }
        else if (GameManager.Tutorial == 6 && GameManager.TutorialNoSave == 10) {
            GameManager.TutorialNoSave += 1;
            _target.GetComponent<InfoHeroesController>().OnclickClose();
        }
        else if (GameManager.Tutorial == 6 && GameManager.TutorialNoSave == 11) {
            GameManager.Tutorial = 10;
            _target.GetComponent<SystemHeroesController>().OnclickClose();
        }
    }

    IEnumerator CloseBox() {
        _box.enabled = false;
        yield return new WaitForSeconds(1.1f);
        _box.enabled = true;
    }

    public void SetArrow(int type) {
        _tween.Kill();
        // Type 0 places the arrow at x 1.7, mirrored horizontally, and bounces it between 1.7 and
        // 1.2 every half second. Any other type does the same on the negative side, with normal
        // scale.
        if (type == 0) {
            Arrow.transform.localPosition = new Vector3(1.7f, 0, 0);
            Arrow.GetComponent<tk2dSprite>().scale = new Vector3(-1, 1, 1);
            _tween = Arrow.transform.DOLocalMoveX(1.2f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        }
        else {
            Arrow.transform.localPosition = new Vector3(-1.7f, 0, 0);
            Arrow.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
            _tween = Arrow.transform.DOLocalMoveX(-1.2f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
