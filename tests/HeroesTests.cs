using UnityEngine;
using Xunit;
public class HeroesTests
{
    [Fact]
    public void Dbg()
    {
        Game.NewPlayer();
        GameManager.Tutorial = 10;
        Game.Open("SelectMap");
        Game.Click("Heroes");
        Game.Wait(1);
        SystemHeroesController s = Game.Find<SystemHeroesController>();
        System.Console.Error.WriteLine("boardHero " + (s.boardHero == null ? "null" : s.boardHero.Length + " " + (s.boardHero[0] == null)));
        Game.Click("Hero0");
        InfoHeroesController i = Game.Find<InfoHeroesController>();
        System.Console.Error.WriteLine("systemHero " + (i.systemHero == null) + " " + (i.systemHero.GetComponent<SystemHeroesController>() == null));
    }
}
