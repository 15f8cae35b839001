using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: registers the scenes, prefabs and servers, loads the saved game, opens the Menu and hands the typed
// commands to the player loop; when they end, the progress is saved as closing the app does.
public static class Program
{
    public static void Main(string[] args)
    {
        Setup();
        SceneManager.LoadScene("Menu");
        Player.Frame();
        Player.Frame();
        Player.Run(Console.In);
        SaveGameController.SaveAllGame();
    }

    public static void Setup()
    {
        SceneManager.Register("Menu", MenuScene.Build);
        SceneManager.Register("LoadingSelectMap", LoadingScene.BuildSelectMap);
        SceneManager.Register("SelectMap", SelectMapScene.Build);
        SceneManager.Register("LoadingGamePlay", LoadingScene.BuildGamePlay);
        SceneManager.Register("GamePlay", GamePlayScene.Build);
        MapPrefabs.Register();
        HeroesPrefabs.Register();
        EquipmentPrefabs.Register();
        UpgradePrefabs.Register();
        RewardPrefabs.Register();
        ShopPrefabs.Register();
        BattlePrefabs.Register();
        HeroesBattlePrefabs.Register();
        GameServer.Register();
        TimeServer.Register();
        SaveGameController.LoadAllGame();
    }
}
