/*
 * Buys the bundle chosen by typePack through InappController, then calls SetPack on the
 * SystemBattleController found on _SelectMapCon and destroys the panel; a typePack other than 0 or
 * 1 skips the purchase but still runs SetPack and closes.
 */
using UnityEngine;
using DG.Tweening;

public class SystemPackController : MonoBehaviour
{
    public int typePack; // 0 is aasimar  1 is destiny
    public GameObject _SelectMapCon;
    void Start()
    {
        
    }

    void OnclickClose(){
        Destroy(gameObject);
    }

    void OnclickBuyPack(){
        switch(typePack){
            case 0:
                InappController.Buy("com.privirex.heroes.defender.aasimarpackage");
                break;
            case 1:
                InappController.Buy("com.privirex.heroes.defender.destinypackage");
                break;
        }
        _SelectMapCon.GetComponent<SystemBattleController>().SetPack();
        OnclickClose();
    }
}
