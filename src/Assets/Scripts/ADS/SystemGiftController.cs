/*
 * Picks a gift when the panel starts: a soul for a random unlocked hero, or diamonds. The choice
 * is recorded in GameManager.BonusGift (0 for soul, 1 for diamond), and the chosen hero goes in
 * the static typeSoul. Watching shows a reward video.
 */
using System.Collections.Generic;
using UnityEngine;

public class SystemGiftController : MonoBehaviour {

    public GameObject bonusSoul, bonusDiamond;

    public static int typeSoul;

    List<int> listHeroUnlocked = new List<int>();

    void Start() {
        randomGift();
    }

    void randomGift() {
        // The integer Random.Range excludes its maximum, so bonus runs from 0 to 9 and the soul
        // gift comes up half the time.
        int bonus = Random.Range(0, 10);
        if (bonus < 5) {
            bonusSoul.SetActive(true);
            GameManager.BonusGift = 0;
            listHeroUnlocked.Clear();
            // A hero counts as unlocked when its levelHero value is above 0.
            for (int i = 0; i < GameManager.levelHero.Length; i++) {
                if (GameManager.levelHero[i] > 0) {
                    listHeroUnlocked.Add(i);
                }
            }
            int rd = Random.Range(0, listHeroUnlocked.Count);
            typeSoul = listHeroUnlocked[rd];
            bonusSoul.GetComponent<tk2dSprite>().SetSprite(GameManager.nameIconHr[listHeroUnlocked[rd]]);
        }
        else {
            GameManager.BonusGift = 1;
            bonusDiamond.SetActive(true);
        }
    }

    public void OnclickClose() {
        Destroy(gameObject);
    }

    public void OnclickWatch() {
        AudioController.Instance.SoundButtonAll();
        AdsVideoController.ShowVideoReward();
        Destroy(gameObject);
    }
}
