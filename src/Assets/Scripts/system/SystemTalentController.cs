/*
 * Runs the talent tree panel, where stars buy talent levels. Talents form groups of four by index
 * (i % 4): the first of a group is always open, and each later one opens once the one before it
 * has at least one level. indexTree tracks the selected talent; SetAfterClick moves the selection
 * marker and name, SetTextPriceStar shows its cost and description, and SetIcon redraws every
 * icon, price box and level text from GameManager.levelTalent. Upgrades spend
 * GameManager.totalStars, and reset rebuilds that total from stage stars.
 */
using UnityEngine;
using DG.Tweening;

public class SystemTalentController : MonoBehaviour
{
    public GameObject board;
    public BoxCollider btnclose;
    public GameObject selected;
    public GameObject[] boxPrice;
    public GameObject[] posIconSkillTree;
    public tk2dTextMesh textMeshStars;
    public tk2dTextMesh textMeshNameSkill;
    public tk2dTextMesh textmeshDes;
    public tk2dTextMesh textMeshUpgrade;
    public tk2dTextMesh[] textMeshlevelTalent;
    public tk2dSprite spriteIcon;
    int indexTree;
    /// <summary>
    /// Star cost of the selected talent's next level, written by SetTextPriceStar and read by
    /// SetWhenUpgrade, so it must be refreshed whenever indexTree or that talent's level changes.
    /// </summary>
    int numberStar;

    public GameObject Noti;

    string[] nameSkillTree = { "Power Shot", "Fatal Shot", "Armor Shot", "Super Shot", "Strong HP", "Strong Defense", "Immune Injur", "Nature protection",
                                "Heroes Strength", "Heroes Accurate", "Heroes Armor", "Heroes Fast",
                                "Robert", "Quick cooling", "Energy Recovery", "Fortune"};

    string[] desSkillTree = {"Increase attack of castle: {0}%", "Increase crit chance of castle: {0}%", "Increase armor penetration of castle: {0}%", "Increase attack speed of castle: {0}%",
                            "Increase HP of castle: {0}", "Increase defense of castle: {0}%", "Increase immune injur of castle: {0}%", "Increase HP of castle: {0}%",
                            "Increase attack of heroes: {0}%", "Increase crit chance of heroes: {0}%", "Increase armor penetration of heroes: {0}%", "Increase attack speed of heroes: {0}%",
                            "Increase bonus coins: {0}%", "Reduce skill cooldown: {0}%", "Increase Energy: {0}%", "Increase Diamond: {0}%"};

    string[] nameicon = { "ic1-1", "ic1-2", "ic1-3", "ic1-4", "ic2-1", "ic2-2", "ic2-3", "ic2-4", "ic3-1", "ic3-2", "ic3-3", "ic3-4", "ic4-1", "ic4-2", "ic4-3", "ic4-4" };
 
    string[] nameiconGray = { "gray1", "gray2", "gray3", "gray4", "gray5", "gray6", "gray7", "gray8", "gray9", "gray10", "gray11", "gray12", "gray13", "gray14", "gray15",
                            "gray16", "gray17", "gray18", "gray19", "gray20", "gray21", "gray22", "gray23", "gray24", "gray25" };

    void Start()
    {
        indexTree = 0;
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        SetIcon();
        SetAfterClick();
        SetTextStars();
    }

    void SetTextStars(){
        textMeshStars.text = GameManager.totalStars.ToString();
        textMeshStars.Commit();
    }

    public void OnclickClose(){
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }

    void Delete(){
        Destroy(gameObject);
    }

    void OnclickTalent(tk2dUIItem uiitem){
        AudioController.Instance.SoundButtonAll();
        indexTree = uiitem.gameObject.GetComponent<IndexController>().index;
        SetAfterClick();
    }

    void SetAfterClick(){
        spriteIcon.SetSprite(nameicon[indexTree]);
        // Reparenting the marker under the chosen icon and zeroing its local position and scale
        // makes it sit on that icon whatever the parent's transform.
        selected.transform.parent = posIconSkillTree[indexTree].transform;
        selected.transform.localPosition = Vector3.zero;
        selected.transform.localScale = Vector3.one;
        textMeshNameSkill.text = nameSkillTree[indexTree];
        textMeshNameSkill.Commit();
        SetTextPriceStar();
    }

    void SetTextPriceStar(){
        // Cost rises by one star per level: a talent at level 0 costs 2 and one at level 3 costs
        // 5; level 5 is the maximum and shows MAX LEVEL instead.
        numberStar = 2 + GameManager.levelTalent[indexTree];
        if(GameManager.levelTalent[indexTree] == 5){
            textMeshUpgrade.text = "MAX LEVEL";
        } else {
            textMeshUpgrade.text = "UPGRADE "+numberStar;
        }
        textMeshUpgrade.Commit();

        // The description shows the InfoTalent value for the current level, so a talent at level 2
        // reads InfoTalent[indexTree][2].
        textmeshDes.text = string.Format(desSkillTree[indexTree], GameManager.InfoTalent[indexTree][GameManager.levelTalent[indexTree]]);
    }

    void SetIcon(){
        for (int i = 0; i < GameManager.levelTalent.Length; i++)
        {
            // Position within the group of four; position 0 needs no earlier talent.
            int idx = i % 4;
            if(GameManager.levelTalent[i] > 0){
                posIconSkillTree[i].GetComponent<tk2dSprite>().SetSprite(nameicon[i]);
                boxPrice[i].SetActive(true);
                posIconSkillTree[i].GetComponent<BoxCollider>().enabled = true;
            } else {
                boxPrice[i].SetActive(false);
                if(idx == 0){
                    posIconSkillTree[i].GetComponent<tk2dSprite>().SetSprite(nameicon[i]);
                    posIconSkillTree[i].GetComponent<BoxCollider>().enabled = true;
                } else {
                    // A locked later talent gets a gray icon and its collider is turned off, so it
                    // cannot be tapped; e.g. talent 5 stays gray while talent 4 is at level 0.
                    if(GameManager.levelTalent[i-1] > 0){
                        posIconSkillTree[i].GetComponent<tk2dSprite>().SetSprite(nameicon[i]);
                        posIconSkillTree[i].GetComponent<BoxCollider>().enabled = true;
                    } else {
                        posIconSkillTree[i].GetComponent<tk2dSprite>().SetSprite(nameiconGray[i]);
                        posIconSkillTree[i].GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
        }

        for (int i = 0; i < textMeshlevelTalent.Length; i++)
        {
            textMeshlevelTalent[i].text = GameManager.levelTalent[i].ToString();
            textMeshlevelTalent[i].Commit();
        }
    }

    void OnclickUpgrade(){
        AudioController.Instance.SoundButtonAll();
        // An upgrade needs the talent below level 5 and, unless it is first in its group, the
        // previous talent at level 1 or more; otherwise the tap only plays the button sound.
        if(GameManager.levelTalent[indexTree] < 5){
            int idx = indexTree % 4;
            if(idx == 0){
                SetWhenUpgrade();
            } else {
                if(GameManager.levelTalent[indexTree-1] > 0){
                    SetWhenUpgrade();
                }
            }
        }
    }

    void SetWhenUpgrade(){
        if(GameManager.totalStars >= numberStar){
            AudioController.Instance.SoundSuccess();
            GameManager.totalStars-= numberStar;
            Instantiate(Resources.Load("Effect/EffUpTalent"), posIconSkillTree[indexTree].transform.position+ new Vector3(0.11f, 0.1f, 0), Quaternion.identity);
            // The level rises before the redraws so that the icons, cost text and star count show
            // the new level and the next cost.
            GameManager.levelTalent[indexTree]++;
            SetIcon();
            SetTextPriceStar();
            SetTextStars();
        } else {
            ShowNotifice(3);
        }
    }

    void OnclickReset(){
        AudioController.Instance.SoundButtonAll();
        // Reset does not refund spent stars one by one: it zeroes every talent and sets totalStars
        // to the stars earned on the first key_stage stages, e.g. key_star values 3, 2 and 3 with
        // key_stage 3 give 8.
        GameManager.totalStars = 0;
        for (int i = 0; i < GameManager.levelTalent.Length; i++)
        {
            GameManager.levelTalent[i] = 0;
        }
        for (int i = 0; i < GameManager.key_stage; i++)
        {
            GameManager.totalStars += GameManager.key_star[i];
        }
        // Selection returns to talent 0 before SetAfterClick, which reads the cost and description
        // for indexTree.
        indexTree = 0;
        SetAfterClick();
        SetIcon();
        SetTextStars();
    }

    void ShowNotifice(int _type){
        GameObject _go = Instantiate(Noti, new Vector3(transform.position.x, 0, -4), Quaternion.identity);
        _go.GetComponent<NotificeController>().type = _type;
    }
}
