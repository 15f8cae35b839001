/*
 * Presents a coin or diamond store chosen by typeShop. Start pops the board in and swaps each slot
 * sprite to the matching art. OnclickBuy maps the tapped slot's IndexController index to a store
 * product for InappController.Buy, and RestorePurchase forwards to InappController. Closing saves
 * all game data before the panel is destroyed at the end of the shrink tween.
 */
using UnityEngine;
using DG.Tweening;

public class SystemShopController : MonoBehaviour
{
    /// <summary>
    /// Any value other than 0 is treated as diamond by both SetSprite and OnclickBuy.
    /// </summary>
    public int typeShop; // 0 is coin and 1 is diamond
    public tk2dSprite[] spriteCoin;
    public GameObject board;
    public BoxCollider btnclose;
    string[] nameSpriteCoin = { "25coin", "128coinen", "328coinen" };
    string[] nameSpriteDiamond = { "25diamond", "128diamonden", "328diamonden" };

    void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);

        SetSprite();
    }

    public void RestorePurchase(){
        InappController.RestorePurchases();
    }

    public void OnclickClose(){
        AudioController.Instance.SoundButtonAll();
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }

    void Delete(){
        SaveGameController.SaveAllGame();
        Destroy(gameObject);
    }

    void SetSprite(){
        // Slot i takes name i, so spriteCoin may hold at most three sprites, the length of both
        // name arrays.
        for (int i = 0; i < spriteCoin.Length; i++)
        {
            if(typeShop == 0){
                spriteCoin[i].SetSprite(nameSpriteCoin[i]);
            } else {
                spriteCoin[i].SetSprite(nameSpriteDiamond[i]);
            }
        }
    }

    public void OnclickBuy(tk2dUIItem uiitem){
        AudioController.Instance.SoundButtonAll();
        // Indexes outside 0 to 2 fall through the switch and buy nothing.
        switch(uiitem.gameObject.GetComponent<IndexController>().index){
            case 0:
                if(typeShop == 0){
                    InappController.Buy("com.privirex.heroes.defender.1500coin");
                } else {
                    InappController.Buy("com.privirex.heroes.defender.250diamond");
                }
                break;
            case 1:
                if(typeShop == 0){
                    InappController.Buy("com.privirex.heroes.defender.9000coin");
                } else {
                    InappController.Buy("com.privirex.heroes.defender.1500diamond");
                }
                break;
            case 2:
                if(typeShop == 0){
                    InappController.Buy("com.privirex.heroes.defender.20000coin");
                } else {
                    InappController.Buy("com.privirex.heroes.defender.3500diamond");
                }
                break;
        }
    }
}
