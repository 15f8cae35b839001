using UnityEngine;

// The prefabs of the paid and ad screens: Shop, MonthCard, packMirana, packMiss, SystemGift.
public static class ShopPrefabs
{
    public static void Register()
    {
    }
}
