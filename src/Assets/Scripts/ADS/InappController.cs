/*
 * Turns store purchases into coins, diamonds, month cards and hero packs. Buy asks Store to charge
 * for the product and, only on success, hands the id to Grant and saves. Grant switches on the
 * text after the id's last dot. RestorePurchases walks the one-time packages and grants each one
 * that Store reports owned but key_Pack shows not yet given, saving only when at least one was
 * granted. An id Grant doesn't know is logged and grants nothing.
 */
using UnityEngine;

public class InappController
{
    // The packages are bought once and come back on restore; their index is the index in GameManager.key_Pack.
    static string[] packages = { "com.privirex.heroes.defender.aasimarpackage", "com.privirex.heroes.defender.destinypackage" };
    /// <summary>
    /// Index i is the hero GivePack(i) unlocks for packages[i]; this array must keep the same
    /// length and order as packages and as the indices Grant passes to GivePack.
    /// </summary>
    static int[] packageHero = { 3, 6 }; // Mirana, Miss Fortune

    public static void Buy(string productId)
    {
        Store.Buy(productId, delegate (bool paid)
        {
            if (paid)
            {
                Grant(productId);
                SaveGameController.SaveAllGame();
            }
            else
            {
                Debug.Log("Purchase not completed: " + productId);
            }
        });
    }

    public static void RestorePurchases()
    {
        int count = 0;
        for (int i = 0; i < packages.Length; i++)
        {
            // key_Pack[i] above 0 means the pack was already granted, so restoring again gives no
            // second hero or soul stones.
            if (GameManager.key_Pack[i] <= 0 && Store.Owned(packages[i]))
            {
                Grant(packages[i]);
                count++;
            }
        }
        if (count > 0)
        {
            SaveGameController.SaveAllGame();
        }
        Debug.Log("Restored purchases: " + count);
    }

    static void Grant(string productId)
    {
        // For example, an id ending in ".1500coin" yields "1500coin"; an id with no dot gives
        // LastIndexOf -1, so the whole id is used.
        string product = productId.Substring(productId.LastIndexOf('.') + 1);
        switch (product)
        {
            case "1500coin":
                GameManager.totalCoin += 1500;
                break;
            case "9000coin":
                GameManager.totalCoin += 9000;
                break;
            case "20000coin":
                GameManager.totalCoin += 20000;
                break;
            case "250diamond":
                GameManager.totalDiamond += 250;
                break;
            case "1500diamond":
                GameManager.totalDiamond += 1500;
                break;
            case "3500diamond":
                GameManager.totalDiamond += 3500;
                break;
            case "normalcard":
                StartMonthCard(0);
                break;
            case "fantastic":
                StartMonthCard(1);
                break;
            case "aasimarpackage":
                GivePack(0);
                break;
            case "destinypackage":
                GivePack(1);
                break;
            default:
                Debug.Log("Unknown product: " + productId);
                // Returning here skips the "Purchased" log, so only known products are reported as
                // bought.
                return;
        }
        Debug.Log("Purchased: " + product);
    }

    // The card runs 30 days from today; no day of it has been received yet.
    static void StartMonthCard(int index)
    {
        // The start is a day-of-year number from 1 to 366 with no year; a card bought on 1
        // February stores 32.
        GameManager.MonthCardBonus[index] = System.DateTime.Now.DayOfYear;
        GameManager.countDayMonthCard[index] = 0;
    }

    static void GivePack(int index)
    {
        // Flagging the pack first lets RestorePurchases skip it later.
        GameManager.key_Pack[index] = 1;
        int idHr = packageHero[index];
        // Level 0 means the hero isn't owned yet, so the pack unlocks it at level 1 with at least
        // one star; an owned hero gets 7 soul stones instead.
        if (GameManager.levelHero[idHr] == 0)
        {
            GameManager.levelHero[idHr] = 1;
            if (GameManager.levelStarHero[idHr] < 1)
            {
                GameManager.levelStarHero[idHr] = 1;
            }
        }
        else
        {
            GameManager.soulStone[idHr] += 7;
        }
    }
}
