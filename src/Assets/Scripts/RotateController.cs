/*
 * Starts one endless DOTween loop chosen by typeMove: 0 spins clockwise once per 0.2 s, 1 bobs
 * 0.15 units up and back, 2 fades the sprite out and in, and any other value spins
 * counter-clockwise.
 */
using UnityEngine;
using DG.Tweening;

public class RotateController : MonoBehaviour
{
    public int typeMove;
    // Use this for initialization
    void Start()
    {
        if (typeMove == 0)
        {
            transform.DORotate(new Vector3(0, 0, -360), 0.2f, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart);
        }
        else if (typeMove == 1)
        {
            transform.DOMoveY(transform.position.y + 0.15f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
        else if (typeMove == 2)
        {
            GetComponent<tk2dSprite>().DOFade(0, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

        }
        else
        {
            transform.DORotate(new Vector3(0, 0, 360), 0.2f, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart);
        }
    }
}
