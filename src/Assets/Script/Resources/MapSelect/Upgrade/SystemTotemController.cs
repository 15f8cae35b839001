/*
 * Runs a totem upgrade panel. It grows the board into view, marks the chosen totem and labels
 * every totem's level. It shows the selected totem's bonus text and its diamond price, and spends
 * diamonds to raise a totem up to level 5. idTt starts at 0. Clicking a totem changes idTt and
 * refreshes the marker and the texts. SetTotem also caches price, which the upgrade handler then
 * charges.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class SystemTotemController : MonoBehaviour {
    public GameObject board;
    public BoxCollider btnclose;
    public GameObject Selected;
    public Transform[] posTotem;
    public tk2dTextMesh textMeshDesTotem;
    public tk2dTextMesh[] textMeshLevelTotem;
    public tk2dTextMesh textMeshPrice;
    /// <summary>
    /// Index of the selected totem, 0 until a totem is clicked; it indexes posTotem, destotem and
    /// the GameManager totem arrays.
    /// </summary>
    int idTt;
    int price;
    public GameObject Noti;
    string[] destotem = new string[] { "MP increased by ", "The speed of castle and heroes increased by ", 
    "Gold dropoed increased by ", "Attack of castle and heroes increased by ", "Armor of castle increased by ", "Armor penetration of castle and crit chance of heroes increased by " };
    // Use this for initialization
    void Start () {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        Setselected();
        SetTotem();
    }
    void OnclickTotem(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        idTt = uiitem.gameObject.GetComponent<IndexController>().index;
        Setselected();
        SetTotem();
    }
    void Setselected()
    {
        // Reparenting and then zeroing the local position snaps the marker onto the totem slot,
        // and resetting the scale makes it take the slot's own scale.
        Selected.transform.parent = posTotem[idTt];
        Selected.transform.localPosition = Vector3.zero;
        Selected.transform.localScale = Vector3.one;
    }
    public void SetTotem()
    {
        if(GameManager.levelTotem[idTt] < 5)
        {       
            // The price grows by 50 per level, so a level 3 totem costs 150 diamonds. At level 5
            // the price is not recalculated and keeps its last value.
            price = 50 * (GameManager.levelTotem[idTt]);
            textMeshPrice.text = price.ToString();
        }
        else
        {
            textMeshPrice.text = "Max level";
        }
        textMeshPrice.ToString();
        for (int i=0; i < textMeshLevelTotem.Length; i++)
        {
            textMeshLevelTotem[i].text = "Lv:" + GameManager.levelTotem[i].ToString();
            textMeshLevelTotem[i].Commit();
        }
        // The bonus list is read from index zero, so level 1 reads InfoTotem[idTt][0]; levels here
        // are expected to be at least 1.
        textMeshDesTotem.text = destotem[idTt] + GameManager.InfoTotem[idTt][GameManager.levelTotem[idTt] - 1].ToString() + "%";
        textMeshDesTotem.Commit();
    }
    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        // Disabling the collider stops a second close during the 0.5 s shrink, and the object is
        // destroyed only once the tween completes.
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }
    void Delete()
    {
        Destroy(gameObject);
    }
    void OnclickUpgradeTotem()
    {
        AudioController.Instance.SoundButtonAll();
        // The charge uses the price cached by the last SetTotem for this same idTt. At level 5 the
        // click only plays the button sound.
        if (GameManager.levelTotem[idTt] < 5){
            if (GameManager.totalDiamond >= price)
            {
                AudioController.Instance.SoundSuccess();
                GameManager.totalDiamond -= price;
                GameManager.levelTotem[idTt]++;
                SetTotem();
            }
            else
            {
                ShowNotifice(6);
            }
        }
    }
    void ShowNotifice(int _type)
    {
        GameObject _noti = Instantiate(Noti, new Vector3(0, 0, -4), Quaternion.identity);
        _noti.GetComponent<NotificeController>().type = _type;
    }
}
