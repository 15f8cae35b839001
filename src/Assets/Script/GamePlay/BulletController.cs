/*
 * A projectile that, on touching a collider tagged Enemy, rolls a critical hit, applies damage and
 * a type-dependent extra (Repel, Slow, Sock or a spawned effect prefab), and usually destroys
 * itself. Bullets with type 40 or above skip enemies and damage a Castle-tagged collider instead.
 * Spawned effect prefabs get the same damage, crit flag and armor penetration through
 * CompleteSkeletonAnim.
 */
using UnityEngine;
using Spine;

public class BulletController : MonoBehaviour {
    public int type;
    public int damageBl = 0;
    public int dmgReduce;
    public float maxCritRate;
    private bool isTrigger;
    public float percentArp;
    public bool isRepel, isSock;
    private bool ishaveCrit;
    public GameObject UIGamePlay;
    // Use this for initialization
    void Start () {
        // Bullets that never hit anything are removed 1.5 seconds after spawning.
        Destroy(gameObject,1.5f);
    }
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            // Type 40 and above falls through here, so such bullets only ever react to the castle
            // branch.
            if (type < 40)
            {
                // The crit roll happens before any branch so the effect prefabs and get_hit share
                // the same crit result for this hit.
                randomCrit();
                if (type == 2) //hit repel kiem chien binh
                {
                    other.gameObject.GetComponent<EnemyController>().Repel();
                }
                else if (type == 3) // dan zeu
                {
                    // Type 3 is excluded from direct damage further down, so its damage comes only
                    // from the Zeus effect.
                    LoadEffectZeus(other.gameObject.transform.position);
                }
                else if (type == 5) //flash soct dan cross bow
                {
                    other.gameObject.GetComponent<EnemyController>().Sock(3.5f);
                }
                else if (type == 6) //dan panda 
                {
                    LoadEff("EffPanda", other.gameObject.transform.position);
                }
				else if (type == 7) //dan Rylai 
                {
                    LoadEff("EffRylai", other.gameObject.transform.position);
                    other.gameObject.GetComponent<EnemyController>().Slow(3f, 3);
                }
                else if (type == 8) //zombie bullet
                {
                    other.gameObject.GetComponent<EnemyController>().Sock(5f);
                }
                else if (type == 10) //ice balt Sock12new
                {
                    other.gameObject.GetComponent<EnemyController>().Slow(4, 5);
                }
                else if (type == 14) //Blizard24new
                {
                    other.gameObject.GetComponent<EnemyController>().Slow(5, 5);
                }

                else if (type == 4 || type == 9 || type == 11 || type==12)// nem dao repel
                {
                    other.gameObject.GetComponent<EnemyController>().Repel();
                }
                // Types 0 and 1 deal damage once per bullet: isTrigger blocks a second get_hit if
                // another enemy trigger fires before the deferred Destroy runs.
                if (type < 2 )
                {
                    if (!isTrigger)
                    {
                        isTrigger = true;
                        other.gameObject.GetComponent<EnemyController>().get_hit(damageBl,ishaveCrit,dmgReduce,percentArp);
                    }
                    if (type == 1) // dan lua chamber
                    {
                        // Type 1 grants 2 MP on each enemy contact, outside the isTrigger guard.
                        UIGamePlay.GetComponent<UIGamePlayController>().AddMP(2);
                    }
                }
                else if (type != 3)
                {
                    other.gameObject.GetComponent<EnemyController>().get_hit(damageBl, ishaveCrit, dmgReduce, percentArp);
                }
				if (type == 15) { //dan heo 40new
					other.gameObject.GetComponent<EnemyController>().ShowSheep();
					LoadEff("EffSheep", other.gameObject.transform.position);
				}
                // Types 5 and 8 already applied a longer Sock above, so the extra Sock(2) is
                // skipped for them.
                if (isSock && type!=5 && type!=8) //phien mau spust
                {
                    other.gameObject.GetComponent<EnemyController>().Sock(2);
                }
                if (isRepel && (type != 4 && type != 9 && type != 11 && type != 12)) // danh trung repel
                {
                    other.gameObject.GetComponent<EnemyController>().Repel();
                }
                // Types 4, 11 and 12 pierce: they survive the hit and keep damaging enemies until
                // the 1.5 second timeout.
                if (type != 4 && type !=11 && type!=12)
                {
                    Destroy(this.gameObject);
                }
            }
        }
        else if (other.gameObject.CompareTag("Castle") && type>=40) 
        {
            // Castle hits pass only the damage, with no crit or armor penetration.
            other.gameObject.GetComponent<CastleController>().get_hit(damageBl);
            Destroy(this.gameObject);
        }
    }
    void randomCrit() {
        // The roll is uniform over 0 to 100, so maxCritRate acts as a percentage: 25 gives roughly
        // a 25% crit chance, 0 never crits.
        float randomCrit = Random.Range(0f, 100f);
        if (randomCrit < maxCritRate) ishaveCrit = true;
        else ishaveCrit= false;
        }
    void LoadEffectZeus(Vector3 pos)
    {
        // The Zeus effect appears 0.5 units above the enemy and, unlike LoadEff, gets no destroy
        // timer here.
        GameObject ClientInstance = Instantiate(Resources.Load("Effect/EffZeus"), 
            pos + new Vector3(0, 0.5f, 0), Quaternion.identity) as GameObject;
        ClientInstance.GetComponent<CompleteSkeletonAnim>().damage = damageBl;
        ClientInstance.GetComponent<CompleteSkeletonAnim>().isCrit = ishaveCrit;
        ClientInstance.GetComponent<CompleteSkeletonAnim>().armorPene = percentArp;
    }

    void LoadEff(string nameEff, Vector3 pos)
    {
        GameObject ClientInstance = Instantiate(Resources.Load("Effect/" + nameEff),
            pos, Quaternion.identity) as GameObject;
        ClientInstance.GetComponent<CompleteSkeletonAnim>().damage = damageBl;
        ClientInstance.GetComponent<CompleteSkeletonAnim>().isCrit = ishaveCrit;
        ClientInstance.GetComponent<CompleteSkeletonAnim>().armorPene = percentArp;
        // Generic effects are removed after 0.55 seconds.
        Destroy(ClientInstance, 0.55f);
    }
}
