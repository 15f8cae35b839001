/*
 * Plays a Spine chest-opening animation, places bonus items under Point, then shows a button that
 * opens the chest again for diamonds. Start plays "attack". When it finishes, AnimComplete
 * switches to looping "attack2" and either spawns one item at once or starts a coroutine that
 * spawns ten. Buying again removes the shown items, disables Point's collider and replays
 * "attack", so the same cycle repeats. With too few diamonds it shows a notice and destroys the
 * chest instead. Item type and colour come from weighted rolls in RandomAll, except on tutorial
 * steps that force a fixed item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using Spine;

public class BonusChestController : MonoBehaviour
{
    public SkeletonAnimation skeletonChest;

    /// <summary>
    /// Zero selects single-item mode, priced 180; any other value selects ten-item mode, priced
    /// 1500.
    /// </summary>
    public int numberItem;

    /// <summary>
    /// Holds the result of the last roll, which is read right after RandomAll, RandomZeus or
    /// RandomRylai and copied onto the new item.
    /// </summary>
    private int randomType;
    private int randomColor;

    public GameObject Btn;
    private GameObject itemBN;

    public GameObject ItemBonus;
    public GameObject systemChest;

    public BoxCollider box;

    public Transform Point;

    public tk2dTextMesh textMeshPrice;
    public tk2dTextMesh textMeshBtn;

    GameObject _tutorial;
    public GameObject Noti;

    void Start()
    {
        // The handler is subscribed before the first play, so the completion of the opening
        // "attack" is caught.
        skeletonChest.state.Complete += AnimComplete;
        CompleteAnimChest();
    }

    private void CompleteAnimChest()
    {
        // The animation restarts only when "attack" isn't already current, so a repeat call during
        // an attack doesn't restart it.
        if (skeletonChest.AnimationName != "attack")
        {
            skeletonChest.state.SetAnimation(0, "attack", false);
        }
    }
    void AnimComplete(TrackEntry entry)
    {
        // The looping "attack2" raises Complete on every loop; filtering by name makes items spawn
        // once per "attack" play, not once per loop.
        if (entry.Animation.Name != "attack2")
        {
            if (skeletonChest.AnimationName != "attack2")
            {
                skeletonChest.state.SetAnimation(0, "attack2", true);
            }

            if (numberItem == 0)
            {
                InstanceItemOne();
            }
            else
            {
                StartCoroutine(InstanceItemBonusMany());
            }  
        }
    }
    void InstanceItemOne()
    {
        Btn.SetActive(true);

        textMeshPrice.text = "180";
        textMeshPrice.Commit();

        textMeshBtn.text = "One Time";
        textMeshBtn.Commit();

        // Tutorial values 1 and 10 both force type 2 and colour 0, but only the value 1 path also
        // moves Tutorial to 2 and spawns the arrow. Any other value rolls at random.
        if(GameManager.Tutorial != 1 && GameManager.Tutorial != 10)
        {
            RandomAll();
        }
        else if(GameManager.Tutorial == 10)
        {
            RandomRylai();
        }
        else
        {
            RandomZeus();
        }

        itemBN = Instantiate(ItemBonus);
        itemBN.transform.parent = Point.transform;
        itemBN.GetComponent<ItemBonus>().type = randomType;
        itemBN.GetComponent<ItemBonus>().color = randomColor;
        itemBN.transform.localPosition = Vector3.zero;

        // The collider is enabled only after the item is placed, so Point takes no input while it
        // is empty.
        Point.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    void RandomZeus()
    {
        randomType = 2;
        randomColor = 0;
        // Setting Tutorial to 2 is what makes OnclickOK later close both tutorials.
        GameManager.Tutorial = 2;

        tutorialClose();
    }
    void RandomRylai()
    {
        randomType = 2;
        randomColor = 0;
    }
    void tutorialClose()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        // The arrow is parented to the chest, so destroying the chest also removes it.
        _tutorial.transform.parent = transform;
        _tutorial.transform.position = new Vector3(0,-0.3f,-2);
        _tutorial.GetComponent<TutorialController>().SetArrow(0);

        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }
    IEnumerator InstanceItemBonusMany()
    {
        for (int i = 0; i < 10; i++)
        {
            // The delay comes before each spawn: the first item appears 0.15 s after the coroutine
            // starts and the tenth after 1.5 s.
            yield return new WaitForSeconds(0.15f);

            RandomAll();
            itemBN = Instantiate(ItemBonus);
            itemBN.transform.parent = Point.transform;
            itemBN.GetComponent<ItemBonus>().type = randomType;
            itemBN.GetComponent<ItemBonus>().color = randomColor;

            // Two rows of five, spaced 1.5 apart. i=0..4 sit at x = -3, -1.5, 0, 1.5, 3 with y
            // 0.9, and i=5..9 reuse those x values at y -0.9.
            if (i < 5)
            {
                itemBN.transform.localPosition = new Vector3(-3 + 1.5f*i,0.9f,0);
            }
            else
            {
                itemBN.transform.localPosition = new Vector3(-3 + 1.5f * (i-5), -0.9f, 0);
            }
        }

        // The button and collider turn on only after all ten items are placed.
        Btn.SetActive(true);

        textMeshPrice.text = "1500";
        textMeshPrice.Commit();

        textMeshBtn.text = "Ten Times";
        textMeshBtn.Commit();

        Point.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public void OnclickOK()
    {
        // Closes the chest system's tutorial and this chest's own arrow before the chest is
        // destroyed.
        if(GameManager.Tutorial == 2)
        {
            systemChest.GetComponent<SystemChestController>().tutorialClose();
            if (_tutorial != null)
            {
                Destroy(_tutorial);
            }
        }
        Destroy(gameObject);
    }
    void RandomAll()
    {
        // Range(0,100) yields 0..99, so type weights are 60% type 0, 30% type 2 and 10% type 1.
        // For example, a roll of 75 gives type 2.
        int numberType = Random.Range(0, 100);

        if(numberType < 60)
        {
            randomType = 0;
        }
        else if(numberType < 90)
        {
            randomType = 2;
        }
        else
        {
            randomType = 1;
        }

        // Colour weights are 60% colour 0, 20% colour 1 and 20% colour 2.
        int numberColor = Random.Range(0, 100);

        if(numberColor < 60)
        {
            randomColor = 0;
        }
        else if (numberColor < 80)
        {
            randomColor = 1;
        }
        else
        {
            randomColor = 2;
        }

    }
    void OnclickBtn()
    {
        if(numberItem == 0)
        {
            if(GameManager.totalDiamond >= 180)
            {
                GameManager.totalDiamond -= 180;
                // The single shown item is expected to be Point's first child.
                Destroy(Point.GetChild(0).gameObject);
                Btn.SetActive(false);

                Point.gameObject.GetComponent<BoxCollider>().enabled = false;

                // Replaying "attack" leads back to AnimComplete, which spawns a fresh item.
                CompleteAnimChest();
            }
            else
            {
                // With too few diamonds the chest is not reopened: a type 6 notice appears and the
                // chest is removed.
                ShowNotifice(6);
                Destroy(this.gameObject);
            }
        }
        else
        {
            if (GameManager.totalDiamond >= 1500)
            {
                GameManager.totalDiamond -= 1500;
                // Destroy is deferred to the end of the frame, so child indices 0..9 stay valid
                // for the whole loop.
                for(int i = 0; i < 10; i++)
                {
                    Destroy(Point.GetChild(i).gameObject);
                }

                Btn.SetActive(false);

                Point.gameObject.GetComponent<BoxCollider>().enabled = false;

                CompleteAnimChest();
            }
            else
            {
                ShowNotifice(6);
                Destroy(this.gameObject);
            }
        }
    }
    void ShowNotifice(int _type)
    {
        // The notice is placed at the chest's x, with y 0 and z -4.
        GameObject noti = Instantiate(Noti, new Vector3(transform.position.x,0,-4), Quaternion.identity);
        noti.GetComponent<NotificeController>().type = _type;
    }
}
