/*
 * A dropped pickup waits about 0.55 to 0.65 seconds after Start, then tweens linearly for 0.35
 * seconds to a tagged anchor: the MP anchor for type 2, the coin anchor for any other type. On
 * arrival it credits its number to the matching counters or UI, then destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class AllDropController : MonoBehaviour
{
    public int type;// 0: Coin; 1: Diamond; 2: MP
    public int number;
    private GameObject posCoin, posMP, _UIGamePlay;

    private void Start()
    {
        if (type == 2)
        {
            posMP = GameObject.FindGameObjectWithTag("posMP"); 
        }
        else
        {
            posCoin = GameObject.FindGameObjectWithTag("posCoin");
        }
        _UIGamePlay = GameObject.FindGameObjectWithTag("UIGamePlay");
        // Invoke finds the method by its string name, so renaming AfterOneSecond silently breaks
        // the delay.
        Invoke("AfterOneSecond", Random.Range(0.55f, 0.65f));
    }
    private void AfterOneSecond()
    {
        if (type == 2)
        {
            transform.DOMove(posMP.transform.position, 0.35f).SetEase(Ease.Linear).OnComplete(CompleteWay2);
        }
        else
        {
            if (type == 0)
            {
                AudioController.Instance.SoundCoin();
            }
            else if(type == 1)
            {
                AudioController.Instance.SoundDiamond();
            }
            // The sound plays as the flight starts, not on arrival. Type 2 plays no sound.
            transform.DOMove(posCoin.transform.position, 0.35f).SetEase(Ease.Linear).OnComplete(CompleteWay);
        }
    }

    void CompleteWay()
    {
        if(type == 0)
        {
            _UIGamePlay.GetComponent<UIGamePlayController>().ShowCoinStage(number);
            GameManager.totalCoin += number;
        }
        else if(type == 1)
        {
            // Diamonds add to both the stage and overall totals. Coins update the UI and the total
            // only.
            GameManager.diamondInStage += number;

            GameManager.totalDiamond += number;
        }
        // Any type other than 0, 1 or 2 flies to the coin anchor and is destroyed without
        // crediting anything.
        Destroy(this.gameObject);
    }

    void CompleteWay2()
    {
        _UIGamePlay.GetComponent<UIGamePlayController>().AddMP(number);
        Destroy(this.gameObject);
    }
}
