// Stand-in for the app store's in-app billing that InappController buys through.
// There is no store here: every purchase answers unpaid. Only a test sets Store.approveForTests to make
// purchases paid; products bought that way are owned for Owned (restore) until the process ends.
using System;
using System.Collections.Generic;

public static class Store
{
    public static bool approveForTests;

    static List<string> owned = new List<string>();

    public static void Buy(string productId, Action<bool> done)
    {
        bool paid = approveForTests;
        if (paid)
        {
            if (!owned.Contains(productId))
            {
                owned.Add(productId);
            }
            UnityEngine.Player.output.WriteLine("[store] " + productId + ": paid");
        }
        else
        {
            UnityEngine.Player.output.WriteLine("[store] " + productId + ": not paid (no store on this device)");
        }
        done(paid);
    }

    public static bool Owned(string productId)
    {
        return owned.Contains(productId);
    }

    // For a test's reset: forget what was bought.
    public static void Clear()
    {
        owned.Clear();
    }
}
