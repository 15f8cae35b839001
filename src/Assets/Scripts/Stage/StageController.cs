/*
 * A stage node on the map sets itself up on Start. It labels itself idStg + 1 and hides itself if
 * beyond GameManager.key_stage; otherwise it shows a sprite for its earned stars (0 to 3). The
 * current stage also gets an IconBattle marker and moves the selection camera to it. Clicking it
 * opens the battle panel for that stage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageController : MonoBehaviour
{
    public int idStg;
    public tk2dSprite spriteStg;
    public tk2dTextMesh textMeshStage;
    public Transform pointMid;
    public CameraSelectMapController CMRSelectMap;
    private string[] nameSprite = {"levelIce0", "levelIce1", "levelIce2", "levelIce3"};


    void Start()
    {
        SetStage();
    }


    void SetStage()
    {
        if (idStg == 119 && GameManager.key_stage >= 120)
        {
            CMRSelectMap.SetPos(new Vector3(64.3f,0,0));
        }
        if (GameManager.key_stage == idStg)
        {
            Instantiate(Resources.Load("SelectMap/IconBattle"),
                transform.position + new Vector3(-.15f, .45f, 0), Quaternion.identity);

            
            // Camera goes to a fixed left spot before stage 15, the node itself up to 109, and a
            // fixed right spot from 110. Stage 119 also uses that right spot once key_stage
            // reaches 120.
            if (idStg < 15)
            {
                CMRSelectMap.SetPos(new Vector3(-0.2f, 0,0));
            }
            else if (idStg < 110)
            {
                CMRSelectMap.SetPos(transform.position);
            }
            else
            {
                CMRSelectMap.SetPos(new Vector3(64.3f, 0,0));
            }
        }

        textMeshStage.text = (idStg + 1).ToString();
        textMeshStage.Commit();
        if (idStg > GameManager.key_stage)
        {
            gameObject.SetActive(false);
        }
        else
         spriteStg.SetSprite(nameSprite[(GameManager.key_star[idStg] )]);
        
    }


    void OnclickMyseft()
    {
        AudioController.Instance.SoundButtonAll();
        GameManager.stage = idStg;

        GameObject screen = (Instantiate(Resources.Load("SelectMap/systemBattle")) as GameObject);
        screen.transform.parent = pointMid;
        screen.transform.localPosition = Vector3.zero;
    }
}
