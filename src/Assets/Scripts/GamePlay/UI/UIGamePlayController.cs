/*
 * Runs one stage's in-game HUD and its flow. Start resets the per-stage counters in GameManager,
 * fills the MP bar, applies the speed and auto toggles and the music mute, then either starts
 * enemy spawning at once or shows a systemStart prefab that is handed this object. InstanceHeroes
 * places heroes on the castle by slot. Skill presses spend MP from countMP, which AddMP refills
 * and SetClipMP caps and draws. Win and lose both set GameManager.isStop, wait three seconds, show
 * a result prefab under pointMid and save; the static countAds then decides whether to show a
 * rating prompt or a full-screen ad.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class UIGamePlayController : MonoBehaviour
{
    /// <summary>
    /// countT counts speed-button presses, and its parity picks the speed. crrStage keeps the stage
    /// being played, while AfterWin advances GameManager.stage. countMP is the current MP, capped
    /// at maxMP by SetClipMP.
    /// </summary>
    private int countT, crrStage, countMP;
    public tk2dSprite spriteTimeScale;
    public tk2dTextMesh textMeshCoinStage;
    public tk2dClippedSprite clipMP;
    public GameObject totem, textMP, btnPause;
    private GameObject _tutorial;
    public Transform pointMid, pointSkillWin;
    public HeroesCardGamePlay[] heroCards;
    public CastleController castle;
    public SpawnEnemyController spawnEnemy;
    public AudioSource MusicGamePlay;
    /// <summary>
    /// Static, so it keeps counting finished stages across scene loads. Wins and losses both raise
    /// it.
    /// </summary>
    public static int countAds;
    public tk2dSprite spriteAuto;
    /// <summary>
    /// Static and true by default, so the choice carries into the next stage; ChangeAuto flips it
    /// and Start restores the matching sprite.
    /// </summary>
    public static bool isAuto = true;

    /// <summary>
    /// Also the starting MP, because Start sets countMP to this value.
    /// </summary>
    private int maxMP = 660;
    /// <summary>
    /// Skill cost per hero id, indexed with the id stored in a GameManager.allHeroBattle slot, not
    /// with the slot number.
    /// </summary>
    private int[] MPAllHeroes = new int[] { 180, 220, 180, 240, 200, 180, 280, 280, 200, 160, 160 };
    /// <summary>
    /// Indexed by battle slot and filled by InstanceHeroes. The totem methods only touch slots
    /// whose allHeroBattle entry is not -1.
    /// </summary>
    private GameObject[] heroes = new GameObject[4];
    /// <summary>
    /// Each slot's value is used as both local y and z in InstanceHeroes, so a slot's height and
    /// its depth move together.
    /// </summary>
    private float[] posXhero = new float[] { 1.55f, 0.6f, -1.2f, -2.3f };
    /// <summary>
    /// Holds the running coin-counter tween so ShowCoinStage can finish it before starting another.
    /// </summary>
    private DG.Tweening.Tween _tween;
    /// <summary>
    /// The number currently shown in the coin text, changed only through Size.
    /// </summary>
    private int _size;

    void Start()
    {
        // The GameManager fields are static and outlive a stage, so the stage totals, enemy list,
        // drops and stop flag are cleared here.
        GameManager.coinInStage = 0;
        GameManager.diamondInStage = 0;
        // Id 6 matches none of the totem branches in AddMP or AfterSelectTotem, so no totem effect
        // applies until one is chosen.
        GameManager.idTotem = 6;
        GameManager.AllEnemy.Clear();
        GameManager.isStop = false;
        GameManager.idItemDrop.Clear();
        for (int i = 0; i < GameManager.SoulDrop.Length; i++)
        {
            GameManager.SoulDrop[i] = 0;
        }

        // Captured before AfterWin increments GameManager.stage, so the result screen and star
        // saving use the stage actually played.
        crrStage = GameManager.stage;
        countMP = maxMP;
        // countT starts at 0, so this sets 1x speed and overwrites a timeScale of 0 or 2 left over
        // from pausing or an earlier stage.
        SetTimeScale();

        SetTotemWhenStart();
        SetMusicGamePlay();
        MusicGamePlay.Play();

        //--Tutorial
        if (GameManager.Tutorial == 0)
        {
            // Tutorial step 0 shows the skill tutorial, and step 2 hides pause. AfterWin moves 0
            // to 1 and 2 to 3, so each step lasts until a stage is won.
            tutorial1();
        }

        //--Handle button Pause
        else if (GameManager.Tutorial == 2)
        {
            btnPause.SetActive(false);
        }

        if (!isAuto)
        {
            spriteAuto.SetSprite("AutoOff");
        }
        else
        {
            spriteAuto.SetSprite("AutoOn");
        }
    }

    public void ChangeAuto()
    {
        if (isAuto)
        {
            isAuto = false;
            spriteAuto.SetSprite("AutoOff");
        }
        else
        {
            isAuto = true;
            spriteAuto.SetSprite("AutoOn");
        }
    }
    void OnEnable()
    {
        // Subscribes and unsubscribes as a pair, so a disabled or destroyed HUD is not left
        // attached to the rating event.
        UniRate.Instance.OnUserAttemptToRate += Instance_OnUserAttemptToRate;
    }

    void OnDisable()
    {
        UniRate.Instance.OnUserAttemptToRate -= Instance_OnUserAttemptToRate;
    }

    void Instance_OnUserAttemptToRate()
    {
        // Setting rate to 1 stops AfterWin from prompting again, because the prompt needs rate ==
        // 0.
        GameManager.rate = 1;
    }
    private void tutorial1()
    {
        btnPause.SetActive(false);
        // The tutorial is parented under pointMid but placed at pointSkillWin's world position
        // with z -2. A successful skill in checkUseSkill or WinStage destroys it.
        _tutorial = (GameObject)Instantiate(Resources.Load("Tutorial"));
        _tutorial.transform.parent = pointMid;
        _tutorial.transform.position = new Vector3(pointSkillWin.position.x, pointSkillWin.position.y, -2);
        _tutorial.GetComponent<TutorialController>().SetArrow(0);
        _tutorial.GetComponent<TutorialController>()._target = this.gameObject;
    }
    private void SetMusicGamePlay()
    {
        if (GameManager.key_sound == 1)
        {
            MusicGamePlay.mute = false;
        }
        else
        {
            MusicGamePlay.mute = true;
        }
    }

    private void SetTotemWhenStart()
    {
        // Stages below 7, stage 120 and dragon mode start spawning now. Otherwise nothing spawns
        // here; AfterSelectTotem starts spawning when its move tween completes.
        if (crrStage < 7 || crrStage == 120 || GameManager.isDragon)
        {
            CompleteTotem();
        }
        else
        {
            GameObject stStart = (GameObject)Instantiate(Resources.Load("UIGamePlay/systemStart"));
            stStart.GetComponent<SystemStartController>()._UIGamePlay = this.gameObject;
            stStart.transform.parent = pointMid;
            stStart.transform.localPosition = Vector3.zero;
        }
    }

    public void AddMP(int number)
    {
        // Talent 14 adds a percentage with integer math. For example, 40 MP with a 25 entry gives
        // 40 + 1000/100 = 50. Totem 0 then adds its percentage to the boosted value, indexed at
        // level - 1, so 20% turns 50 into 60.
        number += (number * GameManager.InfoTalent[14][GameManager.levelTalent[14]] / 100);
        if (GameManager.idTotem == 0)
        {
            number += (number * GameManager.InfoTotem[0][GameManager.levelTotem[0] - 1] / 100);
        }
        // The floating text shows the amount after the bonuses.
        GameObject textMPs = Instantiate(textMP, clipMP.gameObject.transform.position, Quaternion.identity);
        textMPs.GetComponent<TextMeshController>().numberTextMesh = number;

        // countMP may pass maxMP here; SetClipMP clamps it straight away.
        countMP += number;
        SetClipMP();
    }

    private void SetClipMP()
    {
        // The clip rect's x slides from -1 (empty) to 0 (full); 330 of 660 gives -0.5, half shown.
        // The float cast is needed because integer division would give 0 for any partial value.
        if (countMP < maxMP)
            clipMP.ClipRect = new Rect((-1f + ((float)countMP / maxMP)), 0, 1, 1);
        else
        {
            countMP = maxMP;
            clipMP.ClipRect = new Rect(0, 0, 1, 1);
        }
    }

    public void AfterSelectTotem()
    {

        // Over one second the totem moves to its slot, shrinks to half and spins twice. Completing
        // the move calls CompleteTotem, which starts enemy spawning.
        totem.SetActive(true);
        totem.GetComponent<tk2dSprite>().SetSprite(GameManager.nameSpriteTotem[GameManager.idTotem]);

        totem.transform.DOLocalMove(new Vector3(0.6f, -2.4f, 0), 1).SetEase(Ease.Linear).OnComplete(CompleteTotem);

        totem.GetComponent<tk2dSprite>().DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1).SetEase(Ease.Linear);
        totem.transform.DORotate(new Vector3(0, 360, 0), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(2, LoopType.Restart);

        // Ids 1, 3, 4 and 5 make the castle and heroes recompute their stats here. Id 0 acts
        // through AddMP, and any other id does nothing in this method.
        if (GameManager.idTotem == 1)
        {
            SetAttackSpeedTotem();
        }

        else if (GameManager.idTotem == 3)
        {
            SetAttackTotem();
        }
        else if (GameManager.idTotem == 4)
        {
            castle.SetArmorAgain();
        }
        else if (GameManager.idTotem == 5)
        {
            castle.SetCritAgain();
        }
    }

    private void SetAttackSpeedTotem()
    {
        castle.SetAttackSpeedAgain();

        // Empty slots hold -1 and are skipped. The heroes entries must use the same slot numbers
        // that InstanceHeroes used.
        for (int i = 0; i < GameManager.allHeroBattle.Length; i++)
        {
            if (GameManager.allHeroBattle[i] != -1)
            {
                heroes[i].GetComponent<HeroesBattleGameplay>().SetTimeHeroAgain();
            }
        }
    }

    private void SetAttackTotem()
    {
        castle.SetAttackAgain();

        for (int i = 0; i < GameManager.allHeroBattle.Length; i++)
        {
            if (GameManager.allHeroBattle[i] != -1)
            {
                heroes[i].GetComponent<HeroesBattleGameplay>().SetDamageHeroAgain();
            }
        }
    }

    private void CompleteTotem()
    {
        spawnEnemy.StartSpawnEnemy();
    }

    public void ShowCoinStage(int coin)
    {
        // Completing the old tween snaps the text to its target before the next tween starts from
        // Size. Picking up 5 and then 3 shows 5 at once and then counts from 5 to 8.
        if (_tween != null)
        {
            _tween.Complete();
        }
        GameManager.coinInStage += coin;
        // Each tween step goes through the Size setter, which rewrites the text; because Size is
        // an int, the text counts in whole numbers.
        _tween = DOTween.To(() => Size, x => Size = x, GameManager.coinInStage, 0.25f).SetEase(Ease.Linear);
    }

    public int Size
    {
        get
        {
            return this._size;
        }

        set
        {
            this._size = value;
            this.textMeshCoinStage.text = _size.ToString();
        }
    }

    public void InstanceHeroes(int idHr, int idPos)
    {
        // Loads the prefab named by hero id, parents it to the castle and then sets its local
        // position and unit scale from the slot.
        heroes[idPos] = (GameObject)Instantiate(Resources.Load("HeroesGamePlay/" + idHr));
        heroes[idPos].GetComponent<HeroesBattleGameplay>()._UIGamePlay = this.gameObject;
        heroes[idPos].transform.parent = castle.gameObject.transform;
        heroes[idPos].transform.localPosition = new Vector3(0.7f, posXhero[idPos], posXhero[idPos]);
        heroes[idPos].transform.localScale = Vector3.one;
    }

    private void OnclickSkillHeroes(tk2dUIItem uiitem)
    {
        // The item's IndexController index is the battle slot that checkUseSkill expects.
        checkUseSkill(uiitem.gameObject.GetComponent<IndexController>().index);
    }

    public void checkUseSkill(int id)
    {
        // The cost comes from the hero id in the slot. For example, 660 MP and hero id 6 (cost
        // 280) leaves 380, then the card callback runs before the skill. With too little MP, the
        // bar flashes red instead.
        if (countMP >= MPAllHeroes[GameManager.allHeroBattle[id]])
        {
            AudioController.Instance.SoundButtonAll();
            countMP -= MPAllHeroes[GameManager.allHeroBattle[id]];

            SetClipMP();

            //Check before use Skill
            heroCards[id].OnclickCard();
            heroes[id].GetComponent<HeroesBattleGameplay>().UseSkill();

            if (_tutorial != null)
            {
                Destroy(_tutorial);
            }
        }
        else
        {
            StartCoroutine(ChangeColorClip());
        }
    }

    IEnumerator ChangeColorClip()
    {
        clipMP.color = new Color(1, 0, 0, 1);
        // Uses scaled time, so at 2x speed the red flash lasts about 0.125 real seconds.
        yield return new WaitForSeconds(0.25f);
        clipMP.color = new Color(1, 1, 1, 1);

    }

    private void OnclickPause()
    {
        AudioController.Instance.SoundButtonAll();
        // A timeScale of 0 freezes scaled-time gameplay while the pause prefab, which is given
        // this object, is open.
        Time.timeScale = 0;
        GameObject stPause = (GameObject)Instantiate(Resources.Load("UIGamePlay/systemPause"));
        stPause.GetComponent<SystemPauseController>()._UIGamePlay = this.gameObject;
        stPause.transform.parent = pointMid;
        stPause.transform.localPosition = Vector3.zero;
    }

    private void OnclickTimeScale()
    {
        AudioController.Instance.SoundButtonAll();
        // Each press flips countT's parity, which toggles between 1x and 2x.
        countT++;
        SetTimeScale();
    }

    public void SetTimeScale()
    {
        // Even counts give 1x and odd counts give 2x, so a count of 3 means 2x.
        if (countT % 2 == 0)
        {
            spriteTimeScale.SetSprite("X1en");
            Time.timeScale = 1;
        }
        else
        {
            spriteTimeScale.SetSprite("X2en");
            Time.timeScale = 2;
        }
        SetMusicGamePlay();
    }

    public void WinStage()
    {
        if (_tutorial != null)
        {
            Destroy(_tutorial);
        }
        StartCoroutine(AfterWin());
    }

    IEnumerator AfterWin()
    {
        // isStop is set before the wait, and the wait uses scaled time, so it takes 1.5 real
        // seconds at 2x.
        GameManager.isStop = true;
        yield return new WaitForSeconds(3f);
        AudioController.Instance.SoundWin();

        bool isfirst = false;
        // A stage counts as first cleared when its saved stars are still 0. This is checked before
        // the star update below, and stage 120 never counts.
        if (crrStage < 120 && GameManager.key_star[crrStage] == 0)
        {
            isfirst = true;
        }

        int star = castle.checkStar();

        //System Win
        GameObject stWin = (GameObject)Instantiate(Resources.Load("UIGamePlay/systemWin"));
        stWin.GetComponent<SystemWinController>().curStage = crrStage;
        stWin.GetComponent<SystemWinController>().stars = star;
        stWin.GetComponent<SystemWinController>().isFirst = isfirst;

        stWin.transform.parent = pointMid;
        stWin.transform.localPosition = Vector3.zero;

        //Save 
        if (GameManager.stage < 120)
        {
            // Advances to the next stage, up to 120; crrStage still names the stage just played.
            GameManager.stage++;
        }

        if (!GameManager.isDragon)
        {
            // In normal mode key_stage keeps the highest unlocked stage. Clearing stage 5 with
            // key_stage 5 makes stage 6, which raises key_stage to 6.
            if (GameManager.stage > GameManager.key_stage && crrStage < 120)
            {
                GameManager.key_stage = GameManager.stage;
            }

            //Check Star of Stage
            if (GameManager.key_star[crrStage] < star)
            {
                // Only an improvement counts, and totalStars gains the difference: going from 1 to
                // 3 stars adds 2.
                GameManager.totalStars += star - GameManager.key_star[crrStage];
                GameManager.key_star[crrStage] = star;
            }
        }
        else
        {
            // Dragon mode tracks its own progress in key_stageDragon instead of key_stage and
            // stars.
            if (GameManager.stage > GameManager.key_stageDragon && crrStage < 100)
            {
                GameManager.key_stageDragon = GameManager.stage;
            }
        }

        if (GameManager.Tutorial == 0 || GameManager.Tutorial == 2)
        {
            GameManager.Tutorial++;
        }

        // Saves after stage, star and tutorial updates so all of them are stored together.
        SaveGameController.SaveAllGame();

        // Ads
        countAds++;
        // Once key_stage is past 4, every fifth result shows the rating prompt while rate is 0,
        // and other even results show an ad. So count 10 gives the prompt if rate is 0, and an ad
        // otherwise.
        if (GameManager.key_stage > 4 && countAds % 5 == 0 && GameManager.rate == 0)
        {
            UniRate.Instance.PromptIfNetworkAvailable();
        }
        else if (GameManager.key_stage > 4 && countAds % 2 == 0)
        {
            ShowAdsInterstitial();
        }
    }

    public void Lose()
    {
        StartCoroutine(AfterLose());
    }

    IEnumerator AfterLose()
    {
        GameManager.isStop = true;
        yield return new WaitForSeconds(3f);

        AudioController.Instance.SoundLose();

        //system Lose
        GameObject stLose = (GameObject)Instantiate(Resources.Load("UIGamePlay/systemLose"));
        stLose.transform.parent = pointMid;
        stLose.transform.localPosition = Vector3.zero;

        //Save Game
        SaveGameController.SaveAllGame();

        // Ads
        countAds++;
        // A loss uses only the even-count ad rule, and its count is shared with wins.
        if (GameManager.key_stage > 4 && countAds % 2 == 0)
        {
            ShowAdsInterstitial();
        }
    }

    public void InstanceSheep(GameObject enemy, float _maxHP, float _curHpEnemy)
    {
        //Spawm Sheep
        spawnEnemy.ShowSheep(enemy, _maxHP, _curHpEnemy);
    }

    private void ShowAdsInterstitial()
    {
        AdsVideoController.ShowAdsFull();
    }

    public void BuffHPCastle()
    {
        castle.BuffHPCastle();
    }
}
