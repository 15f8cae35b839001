/*
 * Plays the whole first-run guide by touching only its Hand and checks GameManager.Tutorial along
 * the way: 1 after the first fight, 3 after the second and 10 at the end, along with what each
 * step bought or chose. The guide's progress must survive a Game.Restart in the middle.
 * TutorialStepTests checks that a touch coming right after another is refused, which leaves the
 * unsaved step counter at 2 and the game on the map.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests
{
    // Touches the tutorial's hand, then lets the screens that it opens settle.
    static void Hand(float wait = 1.2f)
    {
        Game.Click("Hand");
        Game.Wait(wait);
    }

    [Fact]
    public void TheHandPlaysTheWholeGuide()
    {
        Game.NewPlayer();
        // Setting the sign-in day to today keeps a sign-in screen out of the guide's way.
        GameManager._saveDay = System.DateTime.Now.DayOfYear;
        Game.Open("Menu");
        Game.Click("Guest");
        Game.Wait(1);
        Hand();                       // stage 1
        Hand();                       // Alleria
        Assert.Equal(0, GameManager.allHeroBattle[0]);
        Hand(4);                      // start
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("Pause", Game.Screen());
        // The 40 s covers Alleria's skill and the whole first fight.
        Hand(40);                     // Alleria's skill, then the fight
        Assert.Equal(1, GameManager.Tutorial);
        Game.Click("Home");
        Game.Wait(3);

        Hand();                       // chests
        Hand(5);                      // the one-time chest
        Assert.Equal(1, GameManager.levelHero[1]);
        Hand();                       // OK
        Hand();                       // close
        Hand();                       // stage 2
        Hand();                       // Zeus
        Assert.Equal(1, GameManager.allHeroBattle[1]);
        Hand(4);                      // start
        Assert.DoesNotContain("Pause", Game.Screen());
        // The second fight needs no touches, only time to finish.
        Game.Wait(40);
        Assert.Equal(3, GameManager.Tutorial);
        Game.Click("Home");
        Game.Wait(3);
        Game.Restart();               // the map saved the step with Tutorial
        Assert.Equal(3, GameManager.Tutorial);
        Game.Open("SelectMap");

        Hand();                       // castle
        Hand();                       // upgrade
        Assert.Equal(2, GameManager.levelCastle);
        Hand();                       // close
        Hand();                       // heroes
        Hand();                       // Alleria
        Hand();                       // level up
        Assert.Equal(2, GameManager.levelHero[0]);
        Hand();                       // evolve
        Assert.Equal(2, GameManager.levelStarHero[0]);
        Hand();                       // close the hero
        Hand();                       // close the heroes
        Assert.Equal(10, GameManager.Tutorial);
        Assert.DoesNotContain("Hand", Game.Screen());
        Game.NoErrors();
    }
}

public class TutorialStepTests
{
    [Fact]
    public void AHandTouchedTwiceQuicklyTakesOneStep()
    {
        Game.NewPlayer();
        GameManager._saveDay = System.DateTime.Now.DayOfYear;
        Game.Open("Menu");
        Game.Click("Guest");
        Game.Wait(1);
        Game.Click("Hand");
        Game.Wait(1.2f);
        Game.Click("Hand");
        // This touch comes with no wait after the previous one and is refused, so the counter
        // stays at 2 and the fight never starts.
        Assert.False(Player.Click("Hand", 1));
        Assert.Contains("(Hand does not respond)", Game.Out.ToString());
        Assert.Equal(2, GameManager.TutorialNoSave);
        Assert.Equal("SelectMap", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
