/*
 * Builds the defeat panel. It hides replay on stage 120 or in dragon mode and lays out icons for
 * dropped items and hero souls under pointItem. It shows the stage's coins and diamonds with
 * talent and totem bonuses, and adds those bonuses to the GameManager totals. Home and replay play
 * a click sound and load a loading scene after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class SystemLoseController : MonoBehaviour {

    public Transform pointItem;
    public tk2dTextMesh textMeshCoin;
    public tk2dTextMesh textMeshCoinBonus;
    public tk2dTextMesh textMeshDiamond;
    public tk2dTextMesh textMeshDiamondBonus;
    public GameObject btnReplay;
    int diamond = 0;
    int coinBonus = 0;
    int diamonBonus = 0;
    int percentGold = 0;
    /// <summary>
    /// Next free slot on the icon row. Item icons advance it first, so soul icons follow them.
    /// </summary>
    int count = 0;

    void Start()
    {
        if (GameManager.stage == 120 || GameManager.isDragon)
        {
            btnReplay.SetActive(false);
        }
        if (GameManager.idItemDrop.Count > 0)
        {
            InstanceItemDrop();
        }
        SetTextCoinAndDiamond();
        InstanceSoulHero();
    }
    /// <summary>
    /// Adds one icon per hero index whose soul count is positive, at x -2.4 plus 0.8 per slot.
    /// After two item icons, the first soul icon sits at -0.8.
    /// </summary>
    void InstanceSoulHero()
    {
        for (int i = 0; i < GameManager.SoulDrop.Length; i++)
        {
            if (GameManager.SoulDrop[i] > 0)
            {
                GameObject itemShow = Instantiate(Resources.Load("SoulHeroDropShow")) as GameObject;
                itemShow.GetComponent<SoulHeroDrop>().SetShow(i, GameManager.SoulDrop[i]);
                itemShow.transform.parent = pointItem;
                itemShow.transform.localPosition = new Vector3(-2.4f + count *0.8f, 0f,0);
                count++;
            }
        }
    }
    /// <summary>
    /// Item icons are placed by loop index while count is advanced as well. This matches only
    /// because it runs before InstanceSoulHero, with count still at zero.
    /// </summary>
    void InstanceItemDrop()
    {

        for (int i = 0; i < GameManager.idItemDrop.Count; i++)
        {
            ItemController infoItem = DataController.GetInfoItemByType(GameManager.idItemDrop[i]);
            GameObject itemShow = Instantiate(Resources.Load("ItemDropShow")) as GameObject;
            itemShow.GetComponent<ItemDrop>().SetInfoItemDropShow(infoItem.TypeOfItem);
            itemShow.transform.parent = pointItem;
            itemShow.transform.localPosition = new Vector3(-2.4f + i*0.8f, 0f, 0);
            count++;

        }
    }
    void SetTextCoinAndDiamond()
    {
        // A gold bonus applies when talent 12 has a level or totem 2 is active. When totem 2 is
        // active, its percentage is added to the talent's.
        if (GameManager.levelTalent[12] > 0 || GameManager.idTotem == 2)
        {
            textMeshCoinBonus.gameObject.SetActive(true);
            if (GameManager.idTotem == 2)
            {
                // Talent tables are indexed by level directly; totem tables by level minus one.
                percentGold = GameManager.InfoTalent[12][GameManager.levelTalent[12]] + GameManager.InfoTotem[2][GameManager.levelTotem[2] - 1];
            }
            else
            {
                percentGold = GameManager.InfoTalent[12][GameManager.levelTalent[12]];
            }
            // Integer percentage, truncated: 250 coins at 20% gives 50, and at 3% gives 7.
            coinBonus = GameManager.coinInStage * percentGold / 100;
            GameManager.totalCoin = GameManager.totalCoin + coinBonus;

            textMeshCoinBonus.text = "(+" + coinBonus.ToString() + ")";
            textMeshCoinBonus.Commit();
        }
        diamond = GameManager.diamondInStage;
        if (GameManager.levelTalent[15] > 0)
        {
            textMeshDiamondBonus.gameObject.SetActive(true);

            // Same rule from talent 15: 45 diamonds at 10% gives 4, added to the diamond total.
            diamonBonus = diamond * GameManager.InfoTalent[15][GameManager.levelTalent[15]] / 100;
            textMeshDiamondBonus.text = "(+" + diamonBonus.ToString() + ")";
            textMeshDiamondBonus.Commit();
            GameManager.totalDiamond += diamonBonus;
        }

        // The main figures show only the stage amounts; bonuses appear in their own text meshes.
        textMeshCoin.text = GameManager.coinInStage.ToString();
        textMeshCoin.Commit();
        textMeshDiamond.text = diamond.ToString();
        textMeshDiamond.Commit();
    }
    void OnclickHome()
    {
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(LoadSceneHome());
    }
    void OnclickReplay()
    {
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(LoadSceneReplay());
    }

    IEnumerator LoadSceneReplay()
    {
       
        yield return new WaitForSeconds(0.2f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingGamePlay");
    }
    IEnumerator LoadSceneHome()
    {
        yield return new WaitForSeconds(0.2f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingSelectMap");
    }
}
