using UnityEngine;

// The prefabs of the equipment screens: SelectMap/1, SelectMap/InfoEquipItem, SelectMap/BagItem, SelectMap/SystemUpgradeItem, SelectMap/BagItemUpgrade.
public static class EquipmentPrefabs
{
    public static void Register()
    {
    }
}
