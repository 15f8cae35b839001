/*
 * Builds the victory panel for curStage. It decides which buttons show, credits and displays coin
 * and diamond bonuses, animates the earned stars, and lays out dropped items and hero souls. When
 * a rewarded Heyzap ad is ready, a double-gold button appears. The ad's reward arrives as the
 * WatchAds event, which DoubleGold handles while the panel is enabled. Replay and next set
 * GameManager.stage before loading the gameplay loading scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SystemWinController : MonoBehaviour {

    public int curStage;
    /// <summary>
    /// Number of StarsLight entries to reveal; it must not exceed the array length.
    /// </summary>
    public int stars = 0;
    public GameObject[] StarsLight;
    public GameObject btnNext;
    public GameObject btnReplay;
    public Transform pointItem;
    public tk2dTextMesh textMeshCoin;
    public tk2dTextMesh textMeshCoinBonus;
    public tk2dTextMesh textMeshDiamond;
    public tk2dTextMesh textMeshDiamondBonus;
    public GameObject btnWatchDouble;
    int diamond = 0;
    int coinBonus = 0;
    int diamonBonus = 0;
    int percentGold = 0;
    int count = 0;
    /// <summary>
    /// When set, a first-clear diamond award is added.
    /// </summary>
    public bool isFirst = false;
    void Start()
    {
        // While Tutorial is below 4, neither next nor replay is offered.
        if (GameManager.Tutorial < 4)
        {
            btnNext.SetActive(false);
            btnReplay.SetActive(false);
        }
        if (curStage == 120 || GameManager.isDragon)
        {
            btnReplay.SetActive(false);
        }
        // There is no next button from stage 119 on.
        if (curStage >= 119)
        {
            btnNext.SetActive(false);
        }

        SetTextCoinAndDiamond();
        StartCoroutine(ShowStar());
        if (GameManager.idItemDrop.Count > 0)
        {
            InstanceItemDrop();
        }
        InstanceSoulHero();

        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            btnWatchDouble.SetActive(true);
        }
        else
        {
            btnWatchDouble.SetActive(false);
            // With no ad ready, the button stays hidden and a rewarded video load is requested.
            AdsVideoController.LoadAdVideoRewardFull();
        }
    }
    /// <summary>
    /// Subscription follows enable and disable, so DoubleGold only answers WatchAds while the panel
    /// is active.
    /// </summary>
    void OnEnable()
    {
        EventManager.StartListening("WatchAds", DoubleGold);
    }

    void OnDisable()
    {
        EventManager.StopListening("WatchAds", DoubleGold);
    }
    void InstanceSoulHero()
    {
        for (int i = 0; i < GameManager.SoulDrop.Length; i++)
        {
            if (GameManager.SoulDrop[i] > 0)
            {
                GameObject itemShow = Instantiate(Resources.Load("SoulHeroDropShow")) as GameObject;
                itemShow.GetComponent<SoulHeroDrop>().SetShow(i, GameManager.SoulDrop[i]);
                itemShow.transform.parent = pointItem;
                itemShow.transform.localPosition = new Vector3(-2.4f + count*0.8f, 0f, 0);
                count++;
            }
        }
    }
    void InstanceItemDrop()
    {
       
            for (int i = 0; i < GameManager.idItemDrop.Count;i++)
            {
                ItemController infoItem = DataController.GetInfoItemByType(GameManager.idItemDrop[i]);
                GameObject itemShow = Instantiate(Resources.Load("ItemDropShow")) as GameObject;
                itemShow.GetComponent<ItemDrop>().SetInfoItemDropShow(infoItem.TypeOfItem);
                itemShow.transform.parent = pointItem;
                itemShow.transform.localPosition = new Vector3(-2.4f + i*0.8f, 0f, 0);
                count ++;

            }
    }
    void SetTextCoinAndDiamond()
    {
        if (GameManager.levelTalent[12] > 0 || GameManager.idTotem == 2)
        {
            textMeshCoinBonus.gameObject.SetActive(true);
            if (GameManager.idTotem == 2)
            {
                percentGold = GameManager.InfoTalent[12][GameManager.levelTalent[12]] + GameManager.InfoTotem[2][GameManager.levelTotem[2] - 1];
            }
            else
            {
                percentGold = GameManager.InfoTalent[12][GameManager.levelTalent[12]];
            }
            coinBonus = GameManager.coinInStage * percentGold / 100;
            GameManager.totalCoin = GameManager.totalCoin + coinBonus;

            textMeshCoinBonus.text = "(+" + coinBonus.ToString() + ")";
            textMeshCoinBonus.Commit();
        }
        diamond = GameManager.diamondInStage;
        if (isFirst)
        {
            // The first-clear award grows by 10 per block of ten stages: stage 37 gives 20 + 3*10
            // = 50. It goes into the shown count too, so the talent 15 bonus below is taken on it
            // as well.
            int diamondFirst = 20 + (curStage / 10) * 10;
            GameManager.totalDiamond += diamondFirst;
            diamond += diamondFirst;
        }
        if (GameManager.levelTalent[15] > 0)
        {
            textMeshDiamondBonus.gameObject.SetActive(true);

            diamonBonus = diamond * GameManager.InfoTalent[15][GameManager.levelTalent[15]] / 100;
            textMeshDiamondBonus.text = "(+" + diamonBonus.ToString() + ")";
            textMeshDiamondBonus.Commit();
            GameManager.totalDiamond += diamonBonus;
        }

        textMeshCoin.text = GameManager.coinInStage.ToString();
        textMeshDiamond.text = diamond.ToString();
        textMeshDiamond.Commit();
    }
    /// <summary>
    /// Reveals stars one at a time, 0.2 s apart, each scaling up to 1 over 0.5 s.
    /// </summary>
    IEnumerator ShowStar()
    {
        for (int i = 0; i < stars; i++)
        {
            yield return new WaitForSeconds(0.2f);
            StarsLight[i].transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);
        }
    }
    /// <summary>
    /// The button hides at once, so this panel cannot request the reward twice.
    /// </summary>
    void OnClickDoubleGold()
    {
        btnWatchDouble.SetActive(false);
        AdsVideoController.ShowVideoRewardDouble();
    }
    /// <summary>
    /// Adds the stage coins to the total a second time. It then counts the shown figure up through
    /// Size, from _size (0 unless set before) to double the stage coins over 3 seconds: 150 stage
    /// coins end on 300.
    /// </summary>
    void DoubleGold()
    {
        GameManager.totalCoin += GameManager.coinInStage;
        int sumCoin = GameManager.coinInStage * 2;
        textMeshCoin.text = sumCoin.ToString();
        DOTween.To(() => Size, x => Size = x, sumCoin, 3f).SetEase(Ease.Linear);
    }
    int _size;
    /// <summary>
    /// Tween target: each set writes the value straight into textMeshCoin.
    /// </summary>
    public int Size
    {
        get { return _size; }
        set { _size = value; textMeshCoin.text = _size.ToString(); }
    }
    void OnclickHome()
    {
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(loadSceneHome());
    }
    void OnclickReplay()
    {
        AudioController.Instance.SoundButtonAll();

        StartCoroutine(loadSceneGameReplay());

    }
    void OnclickNext()
    {
        AudioController.Instance.SoundButtonAll();
        
        StartCoroutine(loadSceneGamePlayNext());
    }
    IEnumerator loadSceneHome()
    {        
        yield return new WaitForSeconds(0.2f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingSelectMap");
    }
    /// <summary>
    /// Replay reloads curStage and next loads curStage + 1. Both set the stage after the delay,
    /// just before loading.
    /// </summary>
    IEnumerator loadSceneGameReplay()
    {
        yield return new WaitForSeconds(0.2f);
        GameManager.stage = curStage;
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingGamePlay");
    }
    IEnumerator loadSceneGamePlayNext()
    {
        yield return new WaitForSeconds(0.2f);
        GameManager.stage = curStage + 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingGamePlay");
    }
}
