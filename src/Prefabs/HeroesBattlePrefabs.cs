using UnityEngine;

// The prefabs of the heroes in battle: HeroesGamePlay/0..10, their bullets and skill effects.
public static class HeroesBattlePrefabs
{
    public static void Register()
    {
    }
}
