/*
 * Shows two month-card buttons and, per card, either lets the player collect the daily diamond
 * reward or starts the in-app purchase. For each card index, a MonthCardBonus value above 0 marks
 * the day of year the card was bought, and countDayMonthCard holds the day it was last collected.
 * SetMonthCard derives each button's sprite, collider and label from these values, and
 * OnclickBtnBuy updates them, then calls SetMonthCard to refresh.
 */
using UnityEngine;
public class MonthCardController : MonoBehaviour
{
    public GameObject[] btnBuy;
    public tk2dTextMesh[] textMeshBuy;
    string[] priceMonthCard = new string[] { "4.99$", "9.99$" };
    // Use this for initialization
    void Start()
    {
        SetMonthCard();
    }

    void SetMonthCard()
    {
        for (int i = 0; i < textMeshBuy.Length; i++)
        {
            // A card is active while both the last collection and today fall fewer than 30 days
            // after purchase. For example, bought day 100, collected day 109 and today 110 give 9
            // and 10, so the button offers Receive.
            if (GameManager.MonthCardBonus[i] > 0 && GameManager.countDayMonthCard[i] - GameManager.MonthCardBonus[i] < 30)
            {
                if (System.DateTime.Now.DayOfYear - GameManager.MonthCardBonus[i] < 30 )
                {
                    // If the card was already collected today, the collider is disabled until the
                    // day of year changes.
                    if (System.DateTime.Now.DayOfYear != GameManager.countDayMonthCard[i])
                    {
                        btnBuy[i].GetComponent<tk2dSprite>().SetSprite("anniu");
                        btnBuy[i].GetComponent<BoxCollider>().enabled = true;
                        textMeshBuy[i].text = "Receive";
                    }
                    else
                    {
                        btnBuy[i].GetComponent<tk2dSprite>().SetSprite("yilingbut");
                        btnBuy[i].GetComponent<BoxCollider>().enabled = false;
                        textMeshBuy[i].text = "Received";
                    }
                }
                else
                {
                    btnBuy[i].GetComponent<tk2dSprite>().SetSprite("anniu");
                    btnBuy[i].GetComponent<BoxCollider>().enabled = true;
                    textMeshBuy[i].text = "" + priceMonthCard[i];
                }
            }
            else
            {
                btnBuy[i].GetComponent<tk2dSprite>().SetSprite("anniu");
                btnBuy[i].GetComponent<BoxCollider>().enabled = true;
                textMeshBuy[i].text = "" + priceMonthCard[i];
            }
        }
    }
    void OnclickBtnBuy(tk2dUIItem uiitem)
    {
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        // Same active-card test as SetMonthCard; card 0 grants 200 diamonds, card 1 grants 500,
        // and storing today's day of year blocks a second claim today.
        if(GameManager.MonthCardBonus[index] > 0  && GameManager.countDayMonthCard[index] - GameManager.MonthCardBonus[index] < 30
            && System.DateTime.Now.DayOfYear - GameManager.MonthCardBonus[index] < 30)
        {
            if (index == 0)
            {
                GameManager.totalDiamond += 200;
            }
            else
            {
                GameManager.totalDiamond += 500;
            }
            GameManager.countDayMonthCard[index] = System.DateTime.Now.DayOfYear;
        }
        else
        {
            if (index == 0)
            {
                InappController.Buy("com.privirex.heroes.defender.normalcard");
            }
            else
            {
                InappController.Buy("com.privirex.heroes.defender.fantastic");
            }
        }
        SetMonthCard();
    }

    void OnclickClose()
    {
        Destroy(gameObject);
    }
}
