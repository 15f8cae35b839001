/*
 * Applies a skill effect's area damage and crowd control to enemies in GameManager.AllEnemy by
 * distance. In Start, type 6 hits three times on a timer and subscribes to no Spine events. Type 3
 * hits once at once. Other types hit on each Spine animation event and destroy their object when
 * the animation completes. Damage, crit chance and the type-specific status effect are set on the
 * public fields.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class CompleteSkeletonAnim : MonoBehaviour
{
    public int type;
    public int damage, dmgReduce;
    /// <summary>
    /// Counts FirePanda hits for type 6.
    /// </summary>
    int count;
    public bool isCrit;
    public float armorPene;

    /// <summary>
    /// Crit chance as a percent, compared against a 0 to 100 roll.
    /// </summary>
    public float maxCritRate;
    public SkeletonAnimation skeleton;

    float distance;
    // Start is called before the first frame update
    void Start()
    {
        if(type != 6)
        {
            skeleton.state.Complete += AnimComplete;
            skeleton.state.Event += ActiveSkill;
            if(type == 3)
            {
                KillEnemyInRegion(2);
            }
        }
        else
        {
            FirePanda();
        }
        
    }
    /// <summary>
    /// Hits at Start and after 0.15 s and 0.30 s. Count then reaches 3, and the fourth call at 0.45
    /// s stops the repeat.
    /// </summary>
    void FirePanda()
    {
        if(count < 3)
        {
            count += 1;
            KillEnemyInRegion(2.2f);
            Invoke("FirePanda", 0.15f);
        }
        else
        {
            CancelInvoke("FirePanda");
        }
    }
    void AnimComplete(TrackEntry entry)
    {
        Destroy(this.gameObject);
    }
    void ActiveSkill(TrackEntry entry, Spine.Event e) 
    {

        // Types 4, 5 and 9 use a radius of 2.5, and type 7 uses 4.5. Events from any other type
        // cause no hit.
        if (type == 4)
        {
            KillEnemyInRegion(2.5f);
        }
        else if(type == 5)
        {
            KillEnemyInRegion(2.5f);
        }
        else if(type == 7)
        {
            KillEnemyInRegion(4.5f);
        }
        else if(type == 9)
        {
            KillEnemyInRegion(2.5f);
        }
    }

    void KillEnemyInRegion(float distanceAttack)
    {
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            // Crit is rolled again for every enemy, even those out of range. Type 3 keeps whatever
            // isCrit already holds.
            if (type != 3)
            {
                randomCrit();
            }
            

            distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);

            // Strictly less than the radius, so an enemy exactly at distanceAttack is missed.
            if (distance < distanceAttack)
            {
                GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().get_hit(damage, isCrit, dmgReduce, armorPene);

                if (type == 3)
                {
                   GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Sock(3f);
                }
                else if(type == 5)
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Sock(4f);
                }
                else if(type == 7)
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Slow(3, 5);
                }
                else if(type == 9)
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Repel();
                }
            }
        }
    }
    void randomCrit()
    {
        float number = Random.Range(0, 100.0f);

        // For example, a maxCritRate of 25 makes about a quarter of the rolls crit. A value of 0
        // never crits, and 100 or more always does.
        if(number < maxCritRate)
        {
            isCrit = true;
        }
        else
        {
            isCrit = false;
        }
    }
}
