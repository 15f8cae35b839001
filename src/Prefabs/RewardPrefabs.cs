using UnityEngine;

// The prefabs of the reward screens: chests, get item, missions, sign-in, Dragon Island.
public static class RewardPrefabs
{
    public static void Register()
    {
    }
}
