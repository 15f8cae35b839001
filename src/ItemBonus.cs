/*
 * Grants and shows one reward in Start, chosen by type: coins, diamonds or a hero. color picks the
 * tier 0 to 2, which sets the amount, the background and the hero's stars or soul-gem count. The
 * grant goes straight into GameManager totals, so each instance pays once when it starts.
 */
using UnityEngine;

public class ItemBonus : MonoBehaviour
{
    public int type, color;
    int idHr;
    public tk2dTextMesh textMesh;
    public tk2dSprite spriteIcon;
    public tk2dSprite spriteBG;

    string[] nameSpriteCoin = new string[3] { "coin1", "coin2", "coin3" };
    string[] nameSpriteDiamond = new string[3] { "diamond1", "diamond2", "diamond3" };

    string[] nameSpriteHero = new string[] {
        "AlleriaHead", "ZeusHead",
            "RexxarHead", "MiranaNightshadeHead", "YurneroHead",
            "PandaHead", "MissFortuneHead", "CrystalMaidenHead",
        "PuristThunderwrathHead", "DemonHunterHead",
            "TraxexHead"  };

    /// <summary>
    /// Amounts per color tier, 0 to 2.
    /// </summary>
    int[] numberCoin = new int[] { 100000, 200000, 500000 };
    int[] numberDiamond = new int[] { 100, 200, 300 };

    // Start is called before the first frame update
    void Start()
    {
        SetItemBonus();
    }
    void SetItemBonus()
    {
        switch (type)
        {
            case 0:
                spriteBG.SetSprite(nameSpriteCoin[color]);
                textMesh.text = numberCoin[color].ToString();
                GameManager.totalCoin += numberCoin[color];
                break;
            case 1:
                spriteBG.SetSprite(nameSpriteDiamond[color]);
                textMesh.text = numberDiamond[color].ToString();
                GameManager.totalDiamond += numberDiamond[color];
                break;
            case 2:
                // Tutorial step 10 always gives hero 7 and advances the tutorial to 11. Step 2
                // gives hero 1. Any other step picks at random.
                if (GameManager.Tutorial != 2 && GameManager.Tutorial != 10)
                {
                    RandomHero();
                }
                else if (GameManager.Tutorial == 10)
                {
                    idHr = 7;
                    GameManager.Tutorial = 11;
                }
                else
                {
                    idHr = 1;
                }

                spriteBG.SetSprite(nameSpriteCoin[color]);
                spriteIcon.gameObject.SetActive(true);
                spriteIcon.SetSprite(nameSpriteHero[idHr]);

                // A hero not yet owned is unlocked at level 1 with color+1 stars.
                if (GameManager.levelHero[idHr] == 0)
                {
                    GameManager.levelHero[idHr] = 1;
                    GameManager.levelStarHero[idHr] = color + 1;

                    textMesh.text = GameManager.nameHr[idHr];
                }
                else
                {
                    // A hero already owned gives soul gems instead: 7, 14 or 21 for colors 0, 1
                    // and 2.
                    GameManager.soulStone[idHr] += 7 + 7 * color;
                    textMesh.text = "Soul Gem x" + (7 + 7 * color);
                }
                break;
        }
    }


    void RandomHero()
    {
        // Integer range with an exclusive max, so 0 to 10. Index 6 is rerolled until another hero
        // comes up.
        idHr = Random.Range(0, 11);

        if (idHr == 6)
        {
            RandomHero();
        }
    }
}
