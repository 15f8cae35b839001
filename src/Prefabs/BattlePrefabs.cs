using UnityEngine;

// The prefabs of the battle: SelectMap/systemBattle, the GamePlay scene's prefabs, enemies, drops.
public static class BattlePrefabs
{
    public static void Register()
    {
    }
}
