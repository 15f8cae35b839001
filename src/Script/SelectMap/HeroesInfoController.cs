/*
 * Fills one hero card from the GameManager arrays for idHr. It sets the battle marker, level text,
 * skill icons, a frame chosen by star level, and skill locks.
 */
using UnityEngine;

public class HeroesInfoController : MonoBehaviour {

    public int idHr;

    public GameObject[] lockSkills;
    public tk2dSprite[] spriteSkills;
    public tk2dSprite spriteFrame, spriteHr;
    public tk2dTextMesh textMeshLevel, textMeshNameHero;

    public GameObject battle;

    string[] nameFrame = new string[] {"Herosbg1", "Herosbg2", "Herosbg3", "Herosbg4", "Herosbg5"};

    void Start() {
        checkHeroes();
    }

    public void checkHeroes() {
        for (int i = 0; i < 4; i++) {
            // Only the first four entries of allHeroBattle are checked.
            if (idHr == GameManager.allHeroBattle[i]) {
                battle.SetActive(true);
            }
        }
        // A hero at level 0 shows level "1" and has its skill icons hidden.
        if (GameManager.levelHero[idHr] >= 1) {
            textMeshLevel.text = GameManager.levelHero[idHr].ToString();

            for (int i = 0; i < 3; i++) {
                spriteSkills[i].SetSprite(GameManager.nameSpriteSkill[idHr][i]);
            }
        }
        else {
            textMeshLevel.text = "1";

            for (int i = 0; i < 3; i++) {
                spriteSkills[i].gameObject.SetActive(false);
            }
        }
        textMeshNameHero.text = GameManager.nameHr[idHr];
        // Star levels 1 to 5 map to frames Herosbg1 to Herosbg5. Example: 3 stars selects
        // Herosbg3.
        spriteFrame.SetSprite(nameFrame[GameManager.levelStarHero[idHr] - 1]);
        spriteHr.SetSprite(GameManager.nameIconHr[idHr]);

        // Skills unlock at 1, 3 and 5 stars. Example: 4 stars hides locks 0 and 1 but keeps lock
        // 2.
        if (GameManager.levelStarHero[idHr] >= 1) {
            lockSkills[0].SetActive(false);
        }
        if (GameManager.levelStarHero[idHr] >= 3) {
            lockSkills[1].SetActive(false);
        }
        if (GameManager.levelStarHero[idHr] >= 5) {
            lockSkills[2].SetActive(false);
        }
    }
}
