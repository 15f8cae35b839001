using UnityEngine;

// The prefabs of the castle, totems and talents screens: SelectMap/3, SelectMap/2, SelectMap/4, Effect/EffUpTown, Effect/EffUpTalent.
public static class UpgradePrefabs
{
    public static void Register()
    {
    }
}
