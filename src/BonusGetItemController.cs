/*
 * Plays the same Spine chest animation as the bonus chest, then spawns six ItemGet objects under
 * Point in a three-by-two grid with randomly rolled types. Start plays "attack", and its
 * completion switches to looping "attack2" and starts the spawning coroutine. The coroutine
 * enables Point's collider once all six items are placed, and OnclickOK destroys the chest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using Spine;

public class BonusGetItemController : MonoBehaviour
{
    public SkeletonAnimation skeletonChest;

    public BoxCollider box;

    public Transform Point;

    private int randomType;

    public GameObject ItemGet;
    private GameObject item;

    void Start()
    {
        skeletonChest.state.Complete += AnimComplete;
        CompleteAnimChest();
    }

    private void CompleteAnimChest()
    {
        if (skeletonChest.AnimationName != "attack")
        {
            skeletonChest.state.SetAnimation(0, "attack", false);
        }
    }
    void AnimComplete(TrackEntry entry)
    {
        // Skipping "attack2" completions stops each loop of the idle animation from spawning
        // another batch.
        if (entry.Animation.Name != "attack2")
        {
            if (skeletonChest.AnimationName != "attack2")
            {
                skeletonChest.state.SetAnimation(0, "attack2", true);
            }

            StartCoroutine(InstanceItemBonusMany());
        }
    }
    IEnumerator InstanceItemBonusMany()
    {
        for (int i = 0; i < 6; i++)
        {
            // Each spawn waits 0.15 s first, so the sixth item appears after 0.9 s.
            yield return new WaitForSeconds(0.15f);

            RandomAll();
            item = Instantiate(ItemGet);
            item.transform.parent = Point.transform;
            item.GetComponent<ItemGet>().type = randomType;

            // Each row uses x = -2, 0, 2. i=0..2 sit at y 0.9 and i=3..5 at y -0.9.
            if (i < 3)
            {
                item.transform.localPosition = new Vector3(-2 + 2 * i, 0.9f, 0);
            }
            else
            {
                item.transform.localPosition = new Vector3(-2 + 2 * (i - 3), -0.9f, 0);
            }
        }

        Point.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public void OnclickOK()
    {
        Destroy(gameObject);
    }
    void RandomAll()
    {
        // Gives a 30% chance of a type from 0..10 and a 70% chance of one from 11..18, because
        // Range's integer upper bound is exclusive.
        int numberType = Random.Range(0, 100);

        if (numberType < 30)
        {
            randomType = Random.Range(0, 11);
        }
        else
        {
            randomType = Random.Range(11, 19);
        }
    }
}
