using UnityEngine;

// The prefabs of the heroes screens: SelectMap/0, SelectMap/InfoHeroes, SelectMap/UpgradeSkill, SkeletonHeroes/0..10, Effect/EffHero.
public static class HeroesPrefabs
{
    public static void Register()
    {
    }
}
