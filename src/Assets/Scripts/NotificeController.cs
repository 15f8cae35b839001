/*
 * Shows a short floating message chosen by type. Start picks the string and starts a half-second
 * rise of one unit; its completion calls ScaleObject, which scales the text to full size and then
 * starts the repeating displaytextMesh fade. The fade turns the text red and destroys the object
 * at the end.
 */
using UnityEngine;
using DG.Tweening;

public class NotificeController : MonoBehaviour
{
    public tk2dTextMesh textmesh;
    public int type;
    float count = 1;
    // Use this for initialization
    void Start()
    {
        transform.DOMoveY(transform.position.y + 1, 0.5f).SetEase(Ease.Linear).OnComplete(() => { ScaleObject(); });
        // Types 0 to 14 have their own messages, and any other value falls to the network message;
        // type 0 shows key_stage + 1, for example 4 when key_stage is 3.
        switch (type)
        {
            case 0:
                textmesh.text = "You can upgrade your castle after passed " + (GameManager.key_stage + 1) + " level!";
                break;
            case 1:
                textmesh.text = "Upgrade your castle first!";
                break;
            case 2:
                textmesh.text = "Item less than 5";
                break;
            case 3:
                textmesh.text = "Not enough stars!";
                break;
            case 4:
                textmesh.text = "Max!";
                break;
            case 5:
                textmesh.text = "Not enough coins!";
                break;
            case 6:
                textmesh.text = "Not enough diamonds!";
                break;
            case 7:
                textmesh.text = "Not enough soul stones!";
                break;
            case 8:
                textmesh.text = "Upgrade your hero first!";
                break;
            case 9:
                textmesh.text = "Unlock this hero first!";
                break;
            case 10:
                textmesh.text = "Unlock after pass 5 level!";
                break;
            case 11:
                textmesh.text = "Unlock after pass 8 level!";
                break;
            case 12:
                textmesh.text = "Unlock after pass 10 levels!";
                break;
            case 13:
                textmesh.text = "Please coming tomorrow!";
                break;
            case 14:
                textmesh.text = "Upgrade Item failed!";
                break;
            default:
                textmesh.text = "Please check your network";
                break;
        }
        textmesh.Commit();
    }

    void ScaleObject()
    {
        GetComponent<tk2dTextMesh>().DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear).OnComplete(()=> { displaytextMesh();}).SetDelay(0.1f);
    }

    /// <summary>
    /// Reschedules itself every 0.1 s and lowers alpha by 0.1 from 1, so the text fades over about
    /// a second and the object is destroyed once alpha drops below zero.
    /// </summary>
    void displaytextMesh()
    {
        count -= 0.1f;
        Invoke("displaytextMesh", 0.1f);
        textmesh.color = new Color(1, 0, 0, count);
        if(count <0 )
        {
            Destroy(gameObject);
        }
    }
}
