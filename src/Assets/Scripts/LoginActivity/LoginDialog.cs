/*
 * Offers Facebook, Google and guest sign-in and syncs progress with a remote save service. A
 * Facebook or Google sign-in stores the account id in the static _myFile, records the method in
 * the PlayerPrefs key login (1 for Facebook, 2 for Google, 3 for guest) and starts GetDataUser; a
 * guest goes straight to SelectMap. A server reply of 0 makes the client pack its current
 * GameManager and DataController state into UserSaveData and upload it as JSON through CreateUser.
 * Any other reply is parsed as UserSaveData and copied into that state. Both successful paths load
 * SelectMap, and a network error hides the loading dialog and shows a popup.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using System.Linq;

public class LoginDialog : MonoBehaviour
{
    public GameObject _loadingDialog;
    public tk2dTextMesh _googleTitle;
    public tk2dTextMesh _googleDes;
    public tk2dSprite _googleLogo;
    public tk2dSprite _googleBtn;

    /// <summary>
    /// Static so other scenes can read them. _myFile is the account id used as the server key, and
    /// _avatar is only filled by a Facebook login.
    /// </summary>
    public static string _myFile = string.Empty;
    public static string _avatar = string.Empty;
    /// <summary>
    /// Sets the Google panel's title, description and sprites before the dialog is first shown.
    /// </summary>
    public void Awake()
    {
        _googleTitle.text = "Google";
        _googleDes.text = "Use Google Sign-in to safeguard your progress and to play on multiple devices";
        _googleLogo.SetSprite("Google_plus2");
        _googleBtn.SetSprite("loginGG");
    }

    #region Login platform
    public void LoginWithFacebook()
    {
        // Asks for profile, email and friends read permissions, and the result goes to
        // AuthCallback.
        FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, AuthCallback);
    }

    public void LoginWithGoogle()
    {
        // On success the callback shows the loading dialog, stores the id and the method (2) and
        // starts the download. On failure it only shows a popup and leaves login unchanged.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                _loadingDialog.SetActive(true);

                _myFile = Social.localUser.id;
                PlayerPrefs.SetInt("login", 2);
                DownloadDataFromServer(_myFile);
                Debug.Log(_myFile);
            }
            else
            {
                MNPopup popupFailed = new MNPopup("Login Failed", "Please check your connection and try again!");
                popupFailed.AddAction("Ok", () => { });
                popupFailed.AddDismissListener(() => { });
                popupFailed.Show();
            }
        });
    }

    private void AuthCallback(ILoginResult result)
    {
        // Checks FB.IsLoggedIn rather than the result, so a cancelled or failed login takes the
        // popup branch.
        if (FB.IsLoggedIn)
        {
            _loadingDialog.SetActive(true);

            AccessToken aToken = AccessToken.CurrentAccessToken;
            _myFile = aToken.UserId;
            // Builds the profile picture path from the same Facebook id.
            _avatar = "graph.facebook.com/" + _myFile + "/picture?type=normal";
            PlayerPrefs.SetInt("login", 1);
            DownloadDataFromServer(_myFile);
            Debug.Log(_myFile);
        }
        else
        {
            MNPopup popupFailed = new MNPopup("Login Failed", "Please login to sync other devices!");
            popupFailed.AddAction("Ok", () => { });
            popupFailed.AddDismissListener(() => { });
            popupFailed.Show();
        }
    }

    public void LoginWithGuest()
    {
        // Guest mode (3) skips the server; the menu still shows the login button for this value.
        PlayerPrefs.SetInt("login", 3);
        SceneManager.LoadScene("SelectMap");
    }

    #endregion

    #region save - load google server

    private void DownloadDataFromServer(string userID)
    {
        StartCoroutine(GetDataUser(userID));
    }

    public void CloseLoginDialog()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Posts the userID, JSON snapshot and app version, with an empty CreateUserData field
    /// alongside them. On error, login goes back to 0 so the menu shows the dialog again at the
    /// next start.
    /// </summary>
    IEnumerator CreateUser(string jsonData, string userID, string version)
    {
        //Create Data for create User
        WWWForm form = new WWWForm();
        form.AddField("CreateUserData", string.Empty);
        form.AddField("userID", userID);
        form.AddField("DataJson", jsonData);
        form.AddField("VersionData", version);

        //String URL link for connect database
        string uploadUrl = "https://gameserver.example/DefenderHeroes/SaveDataUser.php";

        // Yielding the WWW suspends the coroutine until the request finishes, after which error or
        // text can be read.
        WWW w = new WWW(uploadUrl, form);
        yield return w;
        if (w.error != null)
        {
            PlayerPrefs.SetInt("login", 0);
            _loadingDialog.SetActive(false);
            MNPopup popupFailed = new MNPopup("Login Failed", "Please check your connection and try again!");
            popupFailed.AddAction("Ok", () => { });
            popupFailed.Show();
        }
        else
        {
            SceneManager.LoadScene("SelectMap");
        }
    }

    /// <summary>
    /// A GET with the id in the query string has three outcomes: a network error, the reply 0, or a
    /// JSON record.
    /// </summary>
    IEnumerator GetDataUser(string userID)
    {
        //string for connect server
        string uploadUrl = "https://gameserver.example/DefenderHeroes/SaveDataUser.php?GetUserData&userID=" + userID;

        WWW w = new WWW(uploadUrl);
        yield return w;
        if (w.error != null)
        {
            Debug.Log("Loi lay diu lieu" + w.error);
            _loadingDialog.SetActive(false);
            MNPopup popupFailed = new MNPopup("Login Failed", "Please check your connection and try again!");
            popupFailed.AddAction("Ok", () => { });
            popupFailed.Show();
        }
        else if (w.text == "0")
        {
            // A reply of 0 is treated as a new account, so local progress becomes the first
            // upload.
            Debug.Log("Tao user moi" + w.text);

            //Convert Json
            UserSaveData Userdata = new UserSaveData();
            Userdata.Tutorial = GameManager.Tutorial;
            Userdata.countStart = GameManager.countStart;
            Userdata.key_sound = GameManager.key_sound;
            Userdata.key_stage = GameManager.key_stage;
            Userdata.key_stageDragon = GameManager.key_stageDragon;
            Userdata.totalCoin = GameManager.totalCoin;
            Userdata.totalDiamond = GameManager.totalDiamond;
            Userdata.totalStars = GameManager.totalStars;
            Userdata.levelCastle = GameManager.levelCastle;
            Userdata.countListItem = GameManager.countListItem;
            Userdata._saveDay = GameManager._saveDay;
            Userdata.countGolbin = GameManager.countGolbin;
            Userdata.countDragon = GameManager.countResetDragon;
            Userdata.levelHero = GameManager.levelHero;
            Userdata.levelStarHero = GameManager.levelStarHero;
            Userdata.levelTalent = GameManager.levelTalent;
            Userdata.levelTotem = GameManager.levelTotem;
            Userdata.soulStone = GameManager.soulStone;
            Userdata.allHeroBattle = GameManager.allHeroBattle;
            Userdata.receive = GameManager.receive;
            Userdata.progressMission = GameManager.progressMission;
            Userdata.BonusSignIn = GameManager.BonusSignIn;
            Userdata.MonthCardBonus = GameManager.MonthCardBonus;
            Userdata.countDayMonthCard = GameManager.countDayMonthCard;
            Userdata.key_Pack = GameManager.key_Pack;
            Userdata.key_star = GameManager.key_star;
            
            //Convert struct to Class and reverse
            List<LevelSkillHero> listSkill = new List<LevelSkillHero>();
            // Each Vector4 is copied into a LevelSkillHero so the array is stored as objects with
            // x, y, z and w fields; ConvertToVector4 reverses this after download.
            for (int i = 0; i < GameManager.levelSkilHero.Length; i++)
            {
                listSkill.Add(new LevelSkillHero(GameManager.levelSkilHero[i].x,
                    GameManager.levelSkilHero[i].y,
                    GameManager.levelSkilHero[i].z,
                    GameManager.levelSkilHero[i].w));
            }
            Userdata.levelSkilHero = listSkill.ToArray();

            // The lists become arrays to fit the serializable fields, and ToList reverses this on
            // download.
            Userdata.heroesBag = DataController.HeroesBag.ToArray();
            Userdata.ItemBags = DataController.ItemBags.ToArray();
            Userdata.Items = DataController.Items.ToArray();
            
            string jsonData = JsonUtility.ToJson(Userdata);
            StartCoroutine(CreateUser(jsonData, userID, Application.version));
        }
        else
        {
            Debug.Log("Lay du lieu thanh cong" + w.text);

            //Decode Json text to Class
            UserSaveData User = JsonUtility.FromJson<UserSaveData>(w.text);
            // Downloaded values overwrite the local state field by field, and whole arrays are
            // replaced.
            GameManager.Tutorial = User.Tutorial;
            GameManager.countStart = User.countStart;
            GameManager.key_sound = User.key_sound;
            GameManager.key_stage = User.key_stage;
            GameManager.key_stageDragon = User.key_stageDragon;
            GameManager.totalCoin = User.totalCoin;
            GameManager.totalDiamond = User.totalDiamond;
            GameManager.totalStars = User.totalStars;
            GameManager.levelCastle = User.levelCastle;
            GameManager.countListItem = User.countListItem;
            GameManager._saveDay = User._saveDay;
            GameManager.countGolbin = User.countGolbin;
            GameManager.countResetDragon = User.countDragon;
            GameManager.levelHero = User.levelHero;
            GameManager.levelStarHero = User.levelStarHero;
            GameManager.levelTalent = User.levelTalent;
            GameManager.levelTotem = User.levelTotem;
            GameManager.soulStone = User.soulStone;
            GameManager.allHeroBattle = User.allHeroBattle;
            GameManager.receive = User.receive;
            GameManager.progressMission = User.progressMission;
            GameManager.BonusSignIn = User.BonusSignIn;
            GameManager.MonthCardBonus = User.MonthCardBonus;
            GameManager.countDayMonthCard = User.countDayMonthCard;
            GameManager.key_Pack = User.key_Pack;
            GameManager.key_star = User.key_star;

            //Convert Class to Struct;
            for (int i = 0; i < GameManager.levelSkilHero.Length; i++)
            {
                // The loop bound is the local array's length, so the downloaded levelSkilHero must
                // have at least that many entries.
                GameManager.levelSkilHero[i] = User.levelSkilHero[i].ConvertToVector4();
            }

            DataController.HeroesBag = User.heroesBag.ToList();
            DataController.ItemBags = User.ItemBags.ToList();
            DataController.Items = User.Items.ToList();
            // The scene loads only after all state is copied.
            SceneManager.LoadScene("SelectMap");
        }
    }
    #endregion
}

/// <summary>
/// A flat snapshot for JsonUtility. Field names mirror GameManager except countDragon, which is
/// read from and written back to GameManager.countResetDragon.
/// </summary>
[Serializable]
public class UserSaveData
{
    public int Tutorial, countStart, key_sound, key_stage, key_stageDragon,
     totalCoin, totalDiamond, totalStars, levelCastle, countListItem,
      _saveDay, countGolbin, countDragon;

    public int[] levelHero,
     levelStarHero, levelTalent, levelTotem,
     soulStone, allHeroBattle, receive,
     progressMission, BonusSignIn, MonthCardBonus, countDayMonthCard, key_Pack, key_star;

    public LevelSkillHero[] levelSkilHero;
    public HeroesBag[] heroesBag;
    public ItemController[] ItemBags, Items;


}
/// <summary>
/// Holds one Vector4's components as public fields for JSON.
/// </summary>
[Serializable]
public class LevelSkillHero
{
    public float x,y,z,w;
    public LevelSkillHero(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public Vector4 ConvertToVector4()
    {
        return new Vector4(x, y, z, w);
    }
}
