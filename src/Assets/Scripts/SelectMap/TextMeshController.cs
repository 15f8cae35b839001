/*
 * Shows the number with "+" for type 0 or "-" for type 1, while any other type keeps the mesh's
 * existing text. It floats the number up 0.6 to 1.2 units over one second, then destroys it.
 */
using UnityEngine;
using DG.Tweening;

public class TextMeshController : MonoBehaviour {

    public int type;
    public int numberTextMesh;
    public tk2dTextMesh textMesh;
    public bool isCrit;

    // Use this for initialization
    void Start() {
        if (type == 0) {
            textMesh.text = "+" + numberTextMesh.ToString();
        }
        else if (type == 1) {
            textMesh.text = "-" + numberTextMesh.ToString();
        }
        textMesh.Commit();
        transform.DOMoveY(transform.position.y + Random.Range(0.6f, 1.2f), 1f).SetEase(Ease.Linear).OnComplete(CompleteWay);
    }
    void CompleteWay() {
        Destroy(gameObject);
    }
}
