/*
 * Drives the map-selection screen. On start it resets some per-scene globals and recomputes
 * mission progress and the red notification dots. It also starts the menu music with the saved
 * mute setting, reveals buttons by unlocked stage and places a tutorial arrow for the current
 * tutorial step. Almost all state is static GameManager fields, read and rewritten here. Button
 * handlers open panels by instantiating prefabs from Resources/SelectMap under pointMid. Once the
 * tutorial is over, a coroutine fetches server time; on a new day it resets daily counters and
 * advances sign-in rewards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectMapController : MonoBehaviour
{
    public tk2dSprite spriteSound;

    public tk2dTextMesh textMeshStars;
    public tk2dTextMesh textMeshCoin;
    public tk2dTextMesh textMeshDiamond;

    public Transform pointMid;

    public Transform stage1;
    public Transform stage2;

    public Transform btnPub;
    public Transform btnCastle;
    public Transform btnHero;

    public AudioSource MusicSelectMap;
    private RewardData _rewardData;
    public GameObject Gift;
    public GameObject giftCode;
    public GameObject DragonIsland;
    public GameObject Noti;

    /// <summary>
    /// Arrow spawned by the tutorialN methods; LoadResource and OnclickStage destroy it.
    /// </summary>
    private GameObject _tutorial;

    public GameObject pointRedCastle;
    public GameObject pointRedMission;

    private int allNumber;

    private string OnlineTimeUrl =
        "https://time.example/now";

    void Start()
    {
        // Time.timeScale is global and survives scene loads, so it is set back to 1 in case the
        // previous scene changed it.
        Time.timeScale = 1;
        GameManager.isDragon = false;
        GameManager.TutorialNoSave = 0;
        SetSound();
        // Must run before SetPointRedMission, which compares progressMission[0] and [1] with
        // reward targets.
        SetProgressMission();
        // Mute is set from key_sound before Play, so the music never starts audible with sound
        // off.
        SetMusicSelectMap();

        MusicSelectMap.Play();

        SetCastlePointRed();
        SetPointRedMission();

        // Only ever activated here, from stage index 30 on.
        if (GameManager.key_stage >= 30)
        {
            DragonIsland.SetActive(true);
        }

        SetTutorial();
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            Gift.SetActive(true);
        }
        else
        {
            Gift.SetActive(false);
        }

        // SetTutorial has already turned step 6 into 10, so the daily check also runs on the visit
        // that finishes the tutorial.
        if (GameManager.Tutorial > 5)
        {
            StartCoroutine(SetRefreshNewDay());
        }
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so progress is saved each time the screen is enabled, ahead
        // of the recomputation in Start.
        SaveGameController.SaveAllGame();
    }


    /// <summary>
    /// Polls the request every 0.1 s. A request error or empty body skips everything below; a body
    /// that does not parse as a date falls back to local DateTime.Now.
    /// </summary>
    IEnumerator SetRefreshNewDay()
    {
        DateTime now = DateTime.Now;
        WWW www = new WWW(OnlineTimeUrl);
        while (!www.isDone)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if (string.IsNullOrEmpty(www.error) && !(string.IsNullOrEmpty(www.text)))
        {
            DateTime parsedTime;
            if (DateTime.TryParse(www.text, out parsedTime))
            {
                now = parsedTime;
            }
            // Only DayOfYear is compared with the saved day, so the year plays no part.
            if (now.DayOfYear != GameManager._saveDay)
            {
                // Re-allows the once-per-day run gated in OnclickGoblinMine.
                GameManager.countGolbin = 0;
                // A 2 in the last slot means the cycle is complete, so every slot is cleared to 0
                // and it starts over.
                if (GameManager.BonusSignIn[GameManager.BonusSignIn.Length - 1] == 2)
                {
                    for (int i = 0; i < GameManager.BonusSignIn.Length; i++)
                    {
                        GameManager.BonusSignIn[i] = 0;
                    }
                }

                // The first 0 becomes 1, unless a 1 is met first and the pending slot is kept.
                // Example: [2,2,0,0] becomes [2,2,1,0], while [2,1,0,0] is unchanged.
                for (int i = 0; i < GameManager.BonusSignIn.Length; i++)
                {
                    if (GameManager.BonusSignIn[i] == 0)
                    {
                        GameManager.BonusSignIn[i] = 1;
                        break;
                    }

                    if (GameManager.BonusSignIn[i] == 1)
                    {
                        break;
                    }
                }

                // Stored only on a successful request, so a failed one leaves the day as is and
                // the check repeats the next time Start runs.
                GameManager._saveDay = now.DayOfYear;

                SetShowSignIn();
            }
        }
    }

    /// <summary>
    /// Opens the SignIn panel if any slot is 0 or 1, but only while countBonusSignIn is 0; the
    /// increment blocks reopening while that counter stays non-zero.
    /// </summary>
    private void SetShowSignIn()
    {
        bool _isShow = true;
        for (int i = 0; i < GameManager.BonusSignIn.Length; i++)
        {
            if (GameManager.BonusSignIn[i] == 0 || GameManager.BonusSignIn[i] == 1)
            {
                _isShow = false;
                break;
            }
        }


        if (!_isShow && GameManager.countBonusSignIn == 0)
        {
            GameManager.countBonusSignIn++;
            LoadResourceSelectMap("SignIn");
        }
    }

    public void OpenGiftCode()
    {
        Application.OpenURL("fb://page/100000000000001");
    }

    public void RateGame()
    {
        UniRate.Instance.RateIfNetworkAvailable();
        GameManager.rate = 1;
    }

    /// <summary>
    /// Example: with levelCastle 10 the dot shows for key_stage 7 or more and is hidden for 6; from
    /// levelCastle 100 it never shows.
    /// </summary>
    public void SetCastlePointRed()
    {
        if (GameManager.key_stage > (GameManager.levelCastle - 4) && GameManager.levelCastle < 100)
        {
            pointRedCastle.SetActive(true);
        }
        else
        {
            pointRedCastle.SetActive(false);
        }
    }

    /// <summary>
    /// For each row with fewer than 120 claims (receive[i]), reads the reward for the next level
    /// and the target for that row: 0 stage, 1 stars, 2 killOrc, 3 skillnum. The dot shows once any
    /// row's progress reaches its target. Example: receive[1] 2, level-3 starNum 30 and
    /// progressMission[1] 31 give a dot.
    /// </summary>
    public void SetPointRedMission()
    {
        bool isCheck = false;

        for (int i = 0; i < GameManager.progressMission.Length; i++)
        {
            if (GameManager.receive[i] < 120)
            {
                _rewardData = ReadDataController.ds.GetRewardAtLevel(GameManager.receive[i] + 1);
                switch (i)
                {
                    case 0:
                        allNumber = _rewardData.tongguan;
                        break;
                    case 1:
                        allNumber = _rewardData.starNum;
                        break;
                    case 2:
                        allNumber = _rewardData.killOrc;
                        break;
                    case 3:
                        allNumber = _rewardData.skillnum;
                        break;
                }

                if (allNumber <= GameManager.progressMission[i])
                {
                    isCheck = true;
                    break;
                }
            }
        }

        if (isCheck)
        {
            pointRedMission.SetActive(true);
        }
        else
        {
            pointRedMission.SetActive(false);
        }
    }

    /// <summary>
    /// Steps 0 to 5 each point an arrow at a different target, and steps 0 and 2 set allHeroBattle
    /// slots first. Step 6 jumps to 10, and any other value spawns nothing.
    /// </summary>
    private void SetTutorial()
    {
        if (GameManager.Tutorial == 0)
        {
            GameManager.allHeroBattle[0] = -1;
            tutorial1();
        }
        else if (GameManager.Tutorial == 1)
        {
            tutorial2();
        }
        else if (GameManager.Tutorial == 2)
        {
            GameManager.allHeroBattle[0] = 0;
            GameManager.allHeroBattle[1] = -1;
            tutorial3();
        }
        else if (GameManager.Tutorial == 3)
        {
            tutorial4();
        }
        else if (GameManager.Tutorial == 4 || GameManager.Tutorial == 5)
        {
            tutorial5();
        }
        else if (GameManager.Tutorial == 6)
        {
            GameManager.Tutorial = 10;
        }
    }

    /// <summary>
    /// Every tutorialN method places the Tutorial prefab under pointMid at its target's x and y
    /// with z -2. It picks an arrow style with SetArrow and passes this gameObject as _target; only
    /// the latest arrow stays in _tutorial.
    /// </summary>
    void tutorial1()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = pointMid;
        _tutorial.transform.position = new Vector3(stage1.position.x, stage1.position.y, -2f);
        _tutorial.GetComponent<TutorialController>().SetArrow(0);
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }

    void tutorial2()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = pointMid;
        _tutorial.transform.position = new Vector3(btnPub.position.x, btnPub.position.y, -2f);
        _tutorial.GetComponent<TutorialController>().SetArrow(1);
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }

    public void tutorial3()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = pointMid;
        _tutorial.transform.position = new Vector3(stage2.position.x, stage2.position.y, -2f);
        _tutorial.GetComponent<TutorialController>().SetArrow(0);
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }

    void tutorial4()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = pointMid;
        _tutorial.transform.position = new Vector3(btnCastle.position.x, btnCastle.position.y, -2f);
        _tutorial.GetComponent<TutorialController>().SetArrow(1);
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }

    public void tutorial5()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = pointMid;
        _tutorial.transform.position = new Vector3(btnHero.position.x, btnHero.position.y, -2f);
        _tutorial.GetComponent<TutorialController>().SetArrow(0);
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }

    private void SetMusicSelectMap()
    {
        if (GameManager.key_sound == 1)
        {
            MusicSelectMap.mute = false;
        }
        else
        {
            MusicSelectMap.mute = true;
        }
    }

    /// <summary>
    /// Row 0 is the reached stage index and row 1 the sum of key_star over all stages; rows 2 and 3
    /// are not set here.
    /// </summary>
    void SetProgressMission()
    {
        GameManager.progressMission[0] = GameManager.key_stage;
        int _StarNumber = 0;
        for (int i = 0; i < GameManager.key_star.Length; i++)
        {
            _StarNumber += GameManager.key_star[i];
        }

        GameManager.progressMission[1] = _StarNumber;
    }

    void Update()
    {
        setTextMeshCoinAndGem();
    }

    void setTextMeshCoinAndGem()
    {
        textMeshCoin.text = GameManager.totalCoin.ToString();
        textMeshCoin.Commit();

        textMeshDiamond.text = GameManager.totalDiamond.ToString();
        textMeshDiamond.Commit();

        // Maximum is three stars per stage up to the reached one. Example: key_stage 4 gives
        // "totalStars /15".
        textMeshStars.text = GameManager.totalStars.ToString() + " /" +
                             ((GameManager.key_stage + 1) * 3).ToString();
        textMeshStars.Commit();
    }

    void OnclickBtnSound()
    {
        AudioController.Instance.SoundButtonAll();
        // 0 and 1 swap; any other value becomes 0.
        if (GameManager.key_sound == 0)
        {
            GameManager.key_sound = 1;
        }
        else
        {
            GameManager.key_sound = 0;
        }

        SetSound();
        SetMusicSelectMap();
    }

    void OnclickMonthCard()
    {
        AudioController.Instance.SoundButtonAll();
        LoadResourceSelectMap("MonthCard");
    }

    void SetSound()
    {
        if (GameManager.key_sound == 0)
        {
            spriteSound.SetSprite("soundnot");
        }
        else
        {
            spriteSound.SetSprite("soundopen");
        }
    }

    /// <summary>
    /// Index 2 needs key_stage 8 or more and index 4 needs 5 or more; otherwise notice 11 or 10 is
    /// shown. Every other index opens directly.
    /// </summary>
    void OnclickBtnLower(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int _index = uiitem.gameObject.GetComponent<IndexController>().index;
        switch (_index)
        {
            case 2:
                if (GameManager.key_stage >= 8)
                {
                    LoadResource(2);
                }
                else
                {
                    ShowNotifice(11);
                }

                break;
            case 4:
                if (GameManager.key_stage >= 5)
                {
                    LoadResource(4);
                }
                else
                {
                    ShowNotifice(10);
                }

                break;
            default:
                LoadResource(_index);
                break;
        }
    }

    /// <summary>
    /// Loads prefab SelectMap/&lt;id&gt;; panels 3, 5 and 6 get this gameObject as _SelectMapCon,
    /// and any tutorial arrow is then destroyed.
    /// </summary>
    public void LoadResource(int id)
    {
        GameObject screen = (Instantiate(Resources.Load("SelectMap/" + id)) as GameObject);
        screen.transform.parent = pointMid;
        screen.transform.localPosition = Vector3.zero;
        if (id == 3)
        {
            screen.GetComponent<SystemCastleController>()._SelectMapCon = gameObject;
        }
        else if (id == 5)
        {
            screen.GetComponent<SystemChestController>()._SelectMapCon = gameObject;
        }
        else if (id == 6)
        {
            screen.GetComponent<SystemMissionController>()._SelectMapCon = gameObject;
        }

        if (_tutorial != null)
        {
            Destroy(_tutorial);
        }
    }

    void OnclickAdd(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int _indexbutton = uiitem.gameObject.GetComponent<IndexController>().index;

        GameObject screen = (Instantiate(Resources.Load("SelectMap/Shop")) as GameObject);
        screen.GetComponent<SystemShopController>().typeShop = _indexbutton;
        screen.transform.parent = pointMid;
        screen.transform.localPosition = Vector3.zero;
    }

    void OnclickDragonIsland()
    {
        AudioController.Instance.SoundButtonAll();
        LoadResourceSelectMap("Dragon");
    }

    void OnclickGoblinMine()
    {
        // Once per day, because countGolbin is cleared only in SetRefreshNewDay, and only from
        // key_stage 10. Otherwise notice 12 appears, or notice 13 if the run is already used.
        if (GameManager.countGolbin == 0)
        {
            if (GameManager.key_stage >= 10)
            {
                AudioController.Instance.SoundButtonAll();
                GameManager.stage = 120;

                SceneManager.LoadScene("LoadingGamePlay");
                // LoadScene takes effect at the end of the frame, so this increment still runs.
                GameManager.countGolbin++;
            }
            else
            {
                ShowNotifice(12);
            }
        }
        else
        {
            ShowNotifice(13);
        }
    }

    void OnclickGiftVideo()
    {
        AudioController.Instance.SoundButtonAll();
        // After this, only Start turns the button back on, and only when an ad is available.
        Gift.SetActive(false);
        LoadResourceSelectMap("SystemGift");
    }

    void OnclickTakeItem()
    {
        GameObject screen = (Instantiate(Resources.Load("SelectMap/GetItem")) as GameObject);
        screen.GetComponent<GetItemController>()._SelectMapCon = gameObject;
        screen.transform.parent = pointMid;
        screen.transform.localPosition = Vector3.zero;
    }

    private void ShowNotifice(int _type)
    {
        // Not parented; placed at pointMid's x, y 0, z -4.
        GameObject objNoti = Instantiate(Noti,
            new Vector3(pointMid.position.x, 0, -4),
            Quaternion.identity);
        objNoti.GetComponent<NotificeController>().type = _type;
    }

    /// <summary>
    /// Records the stage in GameManager.stage before the battle panel opens, then clears any
    /// tutorial arrow.
    /// </summary>
    public void OnclickStage(int idStg)
    {
        AudioController.Instance.SoundButtonAll();
        GameManager.stage = idStg;
        LoadResourceSelectMap("systemBattle");

        if (_tutorial != null)
        {
            Destroy(_tutorial);
        }
    }

    void LoadResourceSelectMap(string name)
    {
        GameObject screen = (Instantiate(Resources.Load("SelectMap/" + name)) as GameObject);
        screen.transform.parent = pointMid;
        screen.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Same as LoadResourceSelectMap, but the panel's SystemPackController gets this gameObject.
    /// </summary>
    void LoadResourcePack(string name)
    {
        GameObject screen = (Instantiate(Resources.Load("SelectMap/" + name)) as GameObject);
        screen.GetComponent<SystemPackController>()._SelectMapCon = gameObject;
        screen.transform.parent = pointMid;
        screen.transform.localPosition = Vector3.zero;
    }
}
