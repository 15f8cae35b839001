using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoginTests
{
    static void OpenMenu()
    {
        Game.NewPlayer();
        // These statics are outside the three types Game resets, so each test sets them itself.
        FB.refuse = false;
        Social.refuse = false;
        AccessToken.CurrentAccessToken = null;
        Game.Open("Menu");
    }

    [Fact]
    public void GuestOpensTheMap()
    {
        OpenMenu();
        Game.Click("Guest");
        Player.Frame();
        // The login key is 3 for guest, 1 for Facebook, 2 for Google and 0 with none.
        Assert.Equal(3, PlayerPrefs.GetInt("login"));
        Assert.Equal("SelectMap", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FacebookUploadsThenRestoresOnAFreshInstall()
    {
        OpenMenu();
        GameManager.totalCoin = 4321;
        GameManager.key_stage = 7;
        GameManager.levelHero[3] = 12;
        DataController.ItemBags.Add(ItemController.Create(0, 4, 2, 0));
        Game.Click("Facebook");
        Game.Wait(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("login"));
        // Read before any Screen call, which clears Out.
        Assert.Contains("[gameserver] stored the data of local-user", Game.Out.ToString());
        Assert.Equal("SelectMap", SceneManager.GetActiveScene().name);

        // a new device: nothing saved but what the server keeps
        PlayerPrefs.DeleteAll();
        Game.Restart();
        Game.Open("Menu");
        // Before logging in, the new install has only the starting 1000 coins.
        Assert.Equal(1000, GameManager.totalCoin);
        Game.Click("Facebook");
        Game.Wait(0.5f);
        Assert.Equal(4321, GameManager.totalCoin);
        Assert.Equal(7, GameManager.key_stage);
        Assert.Equal(12, GameManager.levelHero[3]);
        Assert.Single(DataController.ItemBags);
        // All 11 hero bags come back with the restored data.
        Assert.Equal(11, DataController.HeroesBag.Count);
        Assert.Equal("SelectMap", SceneManager.GetActiveScene().name);
        Assert.Contains("Coin: \"4321\"", Game.Screen());
    }

    [Fact]
    public void RefusedLoginsShowLoginFailed()
    {
        OpenMenu();
        FB.refuse = true;
        Social.refuse = true;
        Game.Click("Facebook");
        Game.Click("Google");
        FB.refuse = false;
        Social.refuse = false;
        Assert.Contains("[popup] Login Failed: Please login to sync other devices!", Game.Out.ToString());
        Assert.Contains("[popup] Login Failed: Please check your connection and try again!", Game.Out.ToString());
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("login"));
    }

    [Fact]
    public void AFailedSyncClosesTheLoadingAndSaysSo()
    {
        OpenMenu();
        // A null answer stands for no reply from the server.
        WWW.hosts[GameServer.Host] = (url, form) => null;   // no answer
        Game.Click("Google");
        Game.Wait(0.5f);
        Assert.Contains("[popup] Login Failed: Please check your connection and try again!", Game.Out.ToString());
        Assert.DoesNotContain("Loading...", Game.Screen());

        OpenMenu();
        // The lookup, sent without a form, reports a new user; the store request then gets no
        // reply.
        WWW.hosts[GameServer.Host] = (url, form) => form == null ? "0" : null;   // a new user that cannot be stored
        Game.Click("Google");
        Game.Wait(0.5f);
        Assert.Contains("[popup] Login Failed: Please check your connection and try again!", Game.Out.ToString());
        Assert.DoesNotContain("Loading...", Game.Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("login"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GoogleSignsInAndOpensTheMap()
    {
        OpenMenu();
        Game.Click("Google");
        Game.Wait(0.5f);
        Assert.Equal(2, PlayerPrefs.GetInt("login"));
        Assert.Equal("SelectMap", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheDialogClosesAndOpensAgain()
    {
        OpenMenu();
        Game.Click("Close");
        Assert.DoesNotContain("Guest", Game.Screen());
        Game.Click("Login");
        Assert.Contains("Guest", Game.Screen());
    }
}
