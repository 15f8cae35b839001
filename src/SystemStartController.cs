/*
 * Picks a random totem for the stage that differs from the one in GameManager.idTotem. It shows
 * the totem's sprite, name, level and effect percentage, and drops the sprite in with a DOTween
 * move. Change rerolls; Attack hands over to UIGamePlayController.AfterSelectTotem and destroys
 * the panel.
 */
using UnityEngine;
using DG.Tweening;

public class SystemStartController : MonoBehaviour {
    /// <summary>
    /// Indexed by totem id 0 to 5, matching the six ids Random.Range(0, 6) can return. desTotem
    /// uses the same order.
    /// </summary>
    string[] nameTotem = { "Mana", "Windfury", "Golden", "Flametongue", "Rockhide", "Wrath" };
    string[] desTotem = { "MP increased by ", "The speed of castle and heroes increased by ", "Gold dropoed increased by ", "Attack of castle and heroes increased by ", "Armor of castle increased by ", "Armor penetration of castle and crit chance of heroes increased by " };
    public tk2dSprite spriteTotem;
    public tk2dTextMesh textMeshDesTotem;
    public tk2dTextMesh textMeshNameTotem;
    public tk2dTextMesh textMeshLevelTotem;
    public GameObject _UIGamePlay;
    void Start ()
    {
            randomTotemStart();
    }
    void randomTotemStart()
    {
        int idTotem = Random.Range(0, 6);
        // Rerolls until the id differs from the current one, so Change never shows the same totem
        // twice in a row.
        if (idTotem == GameManager.idTotem)
        {
            randomTotemStart();
            return;
        }
        GameManager.idTotem = idTotem;
        
        spriteTotem.SetSprite(GameManager.nameSpriteTotem[GameManager.idTotem]);
        textMeshNameTotem.text = nameTotem[GameManager.idTotem];
        textMeshNameTotem.Commit();
        textMeshLevelTotem.text = "Lv:" + GameManager.levelTotem[GameManager.idTotem].ToString();
        textMeshLevelTotem.Commit();
        // Totem levels start at 1, so level 1 reads entry 0 of InfoTotem.
        textMeshDesTotem.text = desTotem[GameManager.idTotem] + GameManager.InfoTotem[GameManager.idTotem][GameManager.levelTotem[GameManager.idTotem] - 1].ToString() + "%";
        textMeshDesTotem.Commit();
        // Sets the sprite 5 units up locally, then tweens its world y to 0 over 0.25 s.
        spriteTotem.gameObject.transform.localPosition = new Vector3(0f, 5f, 0);
        spriteTotem.transform.DOMoveY(0f, 0.25f).SetEase(Ease.Linear);
    }
    void OnclickChange()
    {
        AudioController.Instance.SoundButtonAll();
        randomTotemStart();
    }
    void OnclickAttack()
    {
        AudioController.Instance.SoundButtonAll();
        _UIGamePlay.GetComponent<UIGamePlayController>().AfterSelectTotem();
        Destroy(gameObject);
    }
}
