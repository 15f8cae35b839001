using UnityEngine;
using Xunit;

public class HeroesBattleTests
{
    [Fact]
    public void Scratch()
    {
        Game.NewPlayer();
        GameManager.Tutorial = 10;
        UIGamePlayController.isAuto = true;
        Game.Open("Menu");
        for (int i = 0; i < 11; i++) GameManager.levelHero[i] = 20;
        GameManager.allHeroBattle = new int[] { 0, 1, 5, 7 };
        Game.Open("LoadingGamePlay");
        Game.Wait(3f);
        System.IO.File.AppendAllText("/tmp/hb/out.txt", Game.Screen() + "\n=====\n");
        Game.Wait(6f);
        System.IO.File.AppendAllText("/tmp/hb/out.txt", Game.Screen() + "\n=====\n");
        Game.Click("Skill1");
        Game.Wait(1f);
        System.IO.File.AppendAllText("/tmp/hb/out.txt", Game.Screen() + "\n=====\n");
        System.IO.File.AppendAllText("/tmp/hb/out.txt", string.Join("\n", Player.errors) + "\n=====\n");
    }
}
