/*
 * Draws a hero card from GameManager's per-hero arrays, indexed by idCard. The star level picks
 * the frame sprite and how many stars are lit. The card takes taps only when the hero level is at
 * least 1; otherwise a lock image covers it.
 */
using UnityEngine;

public class HeroesCardController : MonoBehaviour {

    public int idCard;

    public tk2dSprite[] stars;
    public GameObject imgLock;

    public tk2dSprite spriteFrame;

    public BoxCollider boxHero;

    string[] nameFrame = new string[] {"cardframe1", "cardframe2", "cardframe3", "cardframe4", "cardframe5"};

    void Start() {
        checkHeroes();
    }

    void checkHeroes() {
        // Star levels 1 to 5 map to frames 1 to 5; for example, star level 3 reads index 2,
        // "cardframe3".
        spriteFrame.SetSprite(nameFrame[GameManager.levelStarHero[idCard] - 1]);

        if (GameManager.levelHero[idCard] >= 1) {
            boxHero.enabled = true;
            imgLock.SetActive(false);
        }
        else {
            boxHero.enabled = false;
            imgLock.SetActive(true);
        }
        for (int i = 0; i < 5; i++) {
            if (i < GameManager.levelStarHero[idCard]) {
                stars[i].SetSprite("starCard");
            }
            else {
                stars[i].SetSprite("notstar");
            }
        }
    }
}
