/*
 * Shows a mission board that grows in on start and shrinks away before destroying itself on close.
 * InstanceReward spawns a floating number for the bonus, then starts a coroutine that drops 15
 * physics-driven reward pieces from the same spot. For type 1 the text turns cyan and each piece's
 * sprite becomes a diamond, so _typebns must be set before the coroutine reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SystemMissionController : MonoBehaviour {

    public GameObject board;
    public BoxCollider btnclose;

    public GameObject _SelectMapCon;

    public GameObject bnsReward, textMeshReward;

    void Start() {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
    }

    public void OnclickClose() {
        AudioController.Instance.SoundButtonAll();
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }

    void Delete() {
        Destroy(gameObject);
    }

    public void SetPointRed() {
        _SelectMapCon.GetComponent<SelectMapController>().SetPointRedMission();
    }

    int _typebns;

    public void InstanceReward(int type, int bonus) {
        _typebns = type;
        GameObject objText = Instantiate(textMeshReward, new Vector3(transform.position.x, 0, 0), Quaternion.identity);
        objText.GetComponent<TextMeshController>().numberTextMesh = bonus;
        if (_typebns == 1) {
            objText.GetComponent<tk2dTextMesh>().color = new Color(0, 1, 1, 1);
        }
        StartCoroutine(InstanceDrop());
    }

    IEnumerator InstanceDrop() {
        for (int i = 0; i < 15; i++) {
            GameObject bns = Instantiate(bnsReward, new Vector3(transform.position.x, 0, 0), Quaternion.identity);
            if (_typebns == 1) {
                bns.GetComponent<tk2dSprite>().SetSprite("diamond");
            }
            // Each piece gets a random upward push with x in [-0.6, 0.6] and y in [1.5, 2], scaled
            // by 420; for example (0.3, 1.8) becomes a force of (126, 756).
            bns.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-0.6f, 0.6f), Random.Range(1.5f, 2f)) * 420f);
            // The short wait spreads the 15 spawns over frames instead of creating them all at
            // once.
            yield return new WaitForSeconds(0.005f);
        }
    }
}
