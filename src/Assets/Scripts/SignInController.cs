/*
 * Shows the sign-in reward calendar, highlights the latest unlocked day and hands out that day's
 * reward once. In GameManager.BonusSignIn, any value above 0 marks a day as unlocked and 2 marks
 * it as received. Start turns the unlocked count into countPos, and SetBonus and OnclickReceive
 * act only on that day.
 */
using UnityEngine;

public class SignInController : MonoBehaviour
{
    public GameObject btnReceive;
    public tk2dTextMesh textMeshbtnReceive;

    public Transform[] posBonus;
    public GameObject[] imgReceived;
    public GameObject Selected;

    int countPos;
    // Use this for initialization
    void Start()
    {
        countPos = -1;
        // countPos ends as the unlocked count minus one; for example {2, 2, 1, 0, ...} gives 2 and
        // selects the third day, which is correct only when unlocked days run contiguously from
        // the start.
        for (int i = 0; i < GameManager.BonusSignIn.Length; i++)
        {
            if (GameManager.BonusSignIn[i] > 0)
            {
                if (GameManager.BonusSignIn[i] == 2)
                    imgReceived[i].SetActive(true);
                countPos++;
            }

        }
        Selected.transform.position = posBonus[countPos].position;
        SetBonus();
    }

    void SetBonus()
    {
        // Only disables the button; an unclaimed day keeps the button as authored.
        if (GameManager.BonusSignIn[countPos] == 2)
        {
            btnReceive.GetComponent<BoxCollider>().enabled = false;
            btnReceive.GetComponent<tk2dSprite>().SetSprite("yilingbut");
            imgReceived[countPos].SetActive(true);
            textMeshbtnReceive.text = "Received";
        }
    }

    void OnclickReceive()
    {
        // Days 2, 6, 10 and 13 give a hero: a locked hero (level 0) is unlocked at level 1 with 2
        // to 5 stars, otherwise it grants 7 soul stones per such star (14, 21, 28, 35). Indices
        // past 13 grant nothing but are still marked.
        switch (countPos)
        {
            case 0:
                GameManager.totalCoin += 5000;
                break;
            case 1:
                GameManager.totalCoin += 20000;
                break;
            case 2:
                if (GameManager.levelHero[7] == 0)
                {
                    GameManager.levelHero[7] = 1;
                    GameManager.levelStarHero[7] = 2;
                }
                else
                {
                    GameManager.soulStone[7] += 14;
                }
                break;
            case 3:
                GameManager.totalDiamond += 200;
                break;
            case 4:
                GameManager.totalDiamond += 300;
                break;
            case 5:
                GameManager.totalCoin += 50000;
                break;
            case 6:
                if (GameManager.levelHero[4] == 0)
                {
                    GameManager.levelHero[4] = 1;
                    GameManager.levelStarHero[4] = 3;
                }
                else
                {
                    GameManager.soulStone[4] += 21;
                }
                break;
            case 7:
                GameManager.totalCoin += 100000;
                break;
            case 8:
                GameManager.totalDiamond += 500;
                break;
            case 9:
                GameManager.totalCoin += 300000;
                break;
            case 10:
                if (GameManager.levelHero[9] == 0)
                {
                    GameManager.levelHero[9] = 1;
                    GameManager.levelStarHero[9] = 4;
                }
                else
                {
                    GameManager.soulStone[9] += 28;
                }
                break;
            case 11:
                GameManager.totalCoin += 500000;
                break;
            case 12:
                GameManager.totalDiamond += 1000;
                break;
            case 13:
                if (GameManager.levelHero[6] == 0)
                {
                    GameManager.levelHero[6] = 1;
                    GameManager.levelStarHero[6] = 5;
                }
                else
                {
                    GameManager.soulStone[6] += 35;
                }
                break;
        }
        // Marking the day 2 and calling SetBonus disables the button, so the reward cannot be
        // claimed twice.
        GameManager.BonusSignIn[countPos] = 2;
        SetBonus();
    }

    void OnclickClose()
    {
        Destroy(gameObject);
    }
}
