/*
 * Runs one hero unit in battle. Each frame it box-casts rightward for an enemy and plays a Spine
 * attack or idle animation once the attack timer has run out. It answers Spine events by spawning
 * bullets or skill effects, or by hitting enemies in GameManager.AllEnemy directly. Start hooks
 * the Complete and Event handlers, builds the stats in SetDataHeroes from GameManager levels,
 * stars, talents and the per-hero tables, then reads the equipped item to set isItem or isItem2.
 * damageHero, critRate, arp and damageReduce are copied onto every bullet or effect that deals
 * damage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class HeroesBattleGameplay : MonoBehaviour
{
    public SkeletonAnimation skeletonHeroes;
    /// <summary>
    /// Built in Start to include every layer except Bullet and Castle, so the box cast only finds
    /// other objects.
    /// </summary>
    LayerMask LayerMask1;
    /// <summary>
    /// Result of the latest box cast in Update. Showbullet, Skill, SkillMiss and ShowThunder aim at
    /// its collider, so they use the target from the most recent frame.
    /// </summary>
    RaycastHit2D hit;
    public Transform pointAttack;

    private HeroBasics InfoHeroesBasicNow;
    /// <summary>
    /// InfoSkillBasic1 comes from levelSkilHero.x and gives the skill's attack multiplier.
    /// InfoSkillBasic2 (y) is loaded only at star 3 or higher and feeds the passive boosts.
    /// InfoSkillBasic3 (z) gives the attack2 multiplier.
    /// </summary>
    private SkillBasics InfoSkillBasic1;
    private SkillBasics InfoSkillBasic2;
    private SkillBasics InfoSkillBasic3;

    HeroesBag heroesBag;
    private ItemController item;
    public GameObject bulletPrefab;
    public GameObject bullet2Prefab;
    public GameObject skillPrefab;

    public GameObject bulletReduceArmor;
    public GameObject bulletFreeze;
    public GameObject bulletCheat;

    public GameObject _UIGamePlay;

    /// <summary>
    /// Indexed by item.TypeOfItem, so with these eleven entries TypeOfItem has to stay within
    /// 0..10.
    /// </summary>
    string[] nameSpriteItem = { "meiken1", "anmie1", "bingyan1", "fengkuangmianju1", "tiantangzhiji1", "shengjian1", "yangdao1", "xiwa1", "suiguchui1", "leishen1", "shengzhezhigong1" };

    /// <summary>
    /// Indexed by star level minus one, so stars run 1..5. For example, star 3 adds 400 to base
    /// attack.
    /// </summary>
    private int[] atkFollowStar = { 0, 200, 400, 600, 1000 };
    /// <summary>
    /// Star 1 adds nothing, and stars 2 to 5 each add 2 to the base armor penetration and base crit
    /// rate.
    /// </summary>
    private int[] arpCritFollowStar = { 0, 2, 2, 2, 2 };
    /// <summary>
    /// This table and the next three are indexed by typeHeroes and hold one entry per hero, for
    /// heroes 0..10.
    /// </summary>
    private float[] paramAtkFollowHeroes = { 1.1f, 1f, 1.66f, 1.56f, 1.716f, 1.77f, 1.56f, 1.155f, 1.21f, 1.625f, 1.44f };
    private float[] paramCritFollowHeroes = { 1.1f, 0.8f, 1f, 1.2f, 1.2f, 1.28f, 1.2f, 0.8f, 0.8f, 1.24f, 1.2f };
    private float[] paramArpFollowHeroes = { 1f, 1f, 1.64f, 1.76f, 1.6f, 1.88f, 1.6f, 1.1f, 1.2f, 1.6f, 1.36f };
    /// <summary>
    /// Base seconds of waiting between attacks, before the passive speed factor and the talent
    /// reduction are applied.
    /// </summary>
    private float[] SpeedHero = { 0.85f, 1.15f, 0.9f, 0.85f, 0.85f, 0.9f, 0.85f, 1.2f, 1f, 0.7125f, 0.8f };
    /// <summary>
    /// Set by UseSkill and cleared when any animation completes. While it is true, Update picks no
    /// animation.
    /// </summary>
    private bool isSkill;
    /// <summary>
    /// Set when an attack animation starts, so Update does not start it again before
    /// AnimationComplete clears the flag.
    /// </summary>
    private bool isattack;
    /// <summary>
    /// Rolled by randomCrit just before each direct get_hit call.
    /// </summary>
    private bool ishaveCrit;
    /// <summary>
    /// Item types 1 and 2 replace the normal attack bullet. isItem2 covers types 0, 3, 4 and above
    /// 5, which run checkSpecialItem on attack2. Type 5 sets neither flag.
    /// </summary>
    private bool isItem;
    private bool isItem2;
    /// <summary>
    /// Both flags are set only by checkSpecialItem and are never cleared here, so once set they
    /// apply to every later attack2 bullet.
    /// </summary>
    private bool isRepelEnemy;
    private bool isSockEnemy;
    /// <summary>
    /// Index into every per-hero table and into GameManager's per-hero arrays.
    /// </summary>
    public int typeHeroes = 0;
    private float distance;
    /// <summary>
    /// Seconds of idle after an attack animation finishes before the next attack starts. curTime
    /// keeps the unmodified value so item type 3 can halve it and later restore it.
    /// </summary>
    public float timeAttack;
    private float current_time;
    /// <summary>
    /// Rolled from 0 to 9 after each normal attack or skill. A 9 (a 10% chance) chooses attack2,
    /// but only for 5-star heroes.
    /// </summary>
    private int randomAtk;
    /// <summary>
    /// Limits the attack2 sound to one play per animation. ShowSkillMissforTurn reuses it as its
    /// repeat counter.
    /// </summary>
    private int count;
    private int damageHero;
    /// <summary>
    /// Base damage snapshot. damageHero is reset from it after every attack2, which undoes item
    /// type 4's x5 boost.
    /// </summary>
    private int curDmg;
    private int damageReduce;
    private float critRate;
    private float curTime;
    private float arp;
    void Start()
    {
        // AnimationComplete restarts the attack timer, and ActiveSkill deals damage when Spine
        // fires an event key in the animation.
        skeletonHeroes.state.Complete += AnimationComplete;
        skeletonHeroes.state.Event += ActiveSkill;
        timeAttack = 1f;
        // Bitwise NOT of the two layer bits gives a mask of every other layer.
        LayerMask1 = ~((1 << LayerMask.NameToLayer("Bullet")) | (1 << LayerMask.NameToLayer("Castle")));
        SetDataHeroes();
        SetItemRed();
    }
    void SetItemRed()
    {
        // An IDItem1 of -1 means no item is equipped in the first slot.
        heroesBag = DataController.GetListBagByIDHero(typeHeroes);
        if (heroesBag.IDItem1 != -1)
        {
            item = DataController.GetListItemBagByID(heroesBag.IDItem1);
            GameObject itemOnHead = Instantiate(Resources.Load("ItemOnHead")) as GameObject;
            itemOnHead.transform.parent = transform;
            // Places the item icon 1.5 units above the hero.
            itemOnHead.transform.localPosition = new Vector3(0, 1.5f, 0);
            itemOnHead.GetComponent<tk2dSprite>().SetSprite(nameSpriteItem[item.TypeOfItem]);

            if (item.TypeOfItem == 1 || item.TypeOfItem == 2)
            {
                isItem = true;
            }
            else if (item.TypeOfItem == 0 || item.TypeOfItem == 3 || item.TypeOfItem == 4 || item.TypeOfItem > 5)
            {
                isItem2 = true;
            }
        }
    }
    
    public void SetDataHeroes()
    {
        // Passive multipliers start at 1. At star 3 or higher, InfoSkillBasic2 replaces one or two
        // of them depending on the hero. Heroes 7 and 8 keep all four at 1. The local arp hides
        // the field, which is written through this.arp below.
        float speed = 1f;
        float damage = 1f;
        float arp = 1f;
        float crit = 1f;

        InfoHeroesBasicNow = ReadDataController.ds.GetHeroBasicsAtLevel(GameManager.levelHero[typeHeroes]);
        InfoSkillBasic1 = ReadDataController.ds.GetSkillBasicAtLevel((int)(GameManager.levelSkilHero[typeHeroes].x));
        InfoSkillBasic3 = ReadDataController.ds.GetSkillBasicAtLevel((int)(GameManager.levelSkilHero[typeHeroes].z));
        if (GameManager.levelStarHero[typeHeroes] >= 3)
        {
            InfoSkillBasic2 = ReadDataController.ds.GetSkillBasicAtLevel((int)(GameManager.levelSkilHero[typeHeroes].y));

            if (typeHeroes == 3 || typeHeroes == 4)
            {
                damage = InfoSkillBasic2.friendattack;
                if (typeHeroes == 3)
                {
                    arp = InfoSkillBasic2.friendarmorpenetration * 0.92f;
                }
            }
            else if (typeHeroes == 0)
            {
                damage = InfoSkillBasic2.friendattack * 1.05f;
            }
            else if (typeHeroes == 1)
            {
                arp = InfoSkillBasic2.friendarmorpenetration;
            }
            else if (typeHeroes == 2)
            {
                crit = InfoSkillBasic2.friendcritrate * 1.186f;
            }
            else if (typeHeroes == 5)
            {
                arp = InfoSkillBasic2.friendarmorpenetration;
            }
            else if (typeHeroes == 6)
            {
                damage = InfoSkillBasic2.friendattack*1.2f;
            }
            else if (typeHeroes == 9)
            {
                speed = InfoSkillBasic2.friendattackspeed;
            }
            else if (typeHeroes == 10)
            {
                damage = InfoSkillBasic2.friendattack * 0.95f;
                arp = InfoSkillBasic2.friendarmorpenetration;
            }
        }
        // Example: hero 9 with a speed factor of 1 starts at 0.7125 s. A talent 11 value of 20
        // then gives 0.7125 × (1 − 0.2) = 0.57 s.
        timeAttack = SpeedHero[typeHeroes]*speed;
        timeAttack -= timeAttack * GameManager.InfoTalent[11][GameManager.levelTalent[11]]/100;
        curTime = timeAttack;
        // Damage is (base attack + star bonus) × hero multiplier × passive factor, plus the flat
        // AtkHeroes. Example: attack 100 at star 2 for hero 0 gives (100 + 200) × 1.1 = 330, plus
        // the flat bonus.
        damageHero = (int)((InfoHeroesBasicNow.attack + atkFollowStar[GameManager.levelStarHero[typeHeroes] - 1]) * paramAtkFollowHeroes[typeHeroes] * damage + GameManager.AtkHeroes[typeHeroes]);
        // Talent Boost Atk
        int BonusDamageTalent = (int)((InfoHeroesBasicNow.attack + atkFollowStar[GameManager.levelStarHero[typeHeroes] - 1]) * paramAtkFollowHeroes[typeHeroes] * damage * GameManager.InfoTalent[8][GameManager.levelTalent[8]] / 100);
        damageHero += BonusDamageTalent;
        // Saved so attack2 can put damageHero back after a temporary item boost.
        curDmg = damageHero;
        // Armor penetration uses the same star/hero/passive pattern, plus flat per-hero and talent
        // 10 bonuses.
        this.arp = (InfoHeroesBasicNow.armorpenetration + arpCritFollowStar[GameManager.levelStarHero[typeHeroes] - 1]) * paramArpFollowHeroes[typeHeroes] * arp + GameManager.ArmorPenetrationHeroes[typeHeroes] + GameManager.InfoTalent[10][GameManager.levelTalent[10]];
        // Crit rate is a percentage, compared in randomCrit against a roll from 0 to 100.
        critRate = (InfoHeroesBasicNow.critrate + arpCritFollowStar[GameManager.levelStarHero[typeHeroes] - 1]) * paramCritFollowHeroes[typeHeroes] * crit + GameManager.CritHeroes[typeHeroes] + GameManager.InfoTalent[9][GameManager.levelTalent[9]];
        damageReduce = (int)GameManager.DesArmorHeroes[typeHeroes];
    }
    /// <summary>
    /// Applies totem 1 as a percentage cut to the current timeAttack, so each call cuts it again.
    /// The totem table is indexed by level minus one.
    /// </summary>
    public void SetTimeHeroAgain()
    {
        timeAttack = timeAttack - timeAttack * GameManager.InfoTotem[1][GameManager.levelTotem[1] - 1] / 100;
        // curTime follows so that restoring after item type 3 keeps the totem effect.
        curTime = timeAttack;
    }
    /// <summary>
    /// Adds totem 3 as a percentage of current damage. curDmg is updated so the reset after attack2
    /// keeps the boost.
    /// </summary>
    public void SetDamageHeroAgain()
    {
        damageHero += damageHero * GameManager.InfoTotem[3][GameManager.levelTotem[3] - 1]/ 100;
        curDmg = damageHero;
    }
    void Update()
    {
        if (!GameManager.isStop)
        {
            // A 0.1 × 5 box swept 8.5 units to the right from pointAttack, ignoring the Bullet and
            // Castle layers.
            hit = Physics2D.BoxCast(pointAttack.position, new Vector2(0.1f, 5), 0f, Vector2.right, 8.5f, LayerMask1);
            // Keeps running during skills and attacks. Only AnimationComplete resets it, after
            // attack, attack2 or skill animations.
            current_time += Time.deltaTime;
            if (!isSkill)
            {
                if (hit.collider != null && !hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath)
                {
                    // An attack starts once at least timeAttack seconds have passed since the last
                    // attack animation ended. Until then the hero stands.
                    if (current_time >= timeAttack && !isattack)
                    {
                        isattack = true;
                        // A randomAtk of 0 to 8 always gives the normal attack. A 9 gives attack2
                        // only at 5 stars, otherwise the normal attack.
                        if (randomAtk < 9)
                        {
                            SetAnim("attack", false);
                        }
                        else
                        {
                            if (GameManager.levelStarHero[typeHeroes] >= 5)
                            {
                                SetAnim("attack2", false);
                            }
                            else
                            {
                                SetAnim("attack", false);
                            }
                        }
                    }
                    else if (current_time < timeAttack)
                    {
                        SetAnim("stand", true);
                    }
                }
                else
                {
                    // With no live target, an attack already in progress is left to finish rather
                    // than cut off by the idle animation.
                    if (!isattack)
                    {
                        SetAnim("stand", true);
                    }
                }
            }
        }
        else
        {
            // While the game is stopped, the hero idles. The timer also stops because Update skips
            // the increment.
            SetAnim("stand", true);
        }
    }
    private void AnimationComplete (Spine.TrackEntry entry)
    {
        // Complete fires for any animation, including each loop of stand. Only these three reset
        // the timer and reroll randomAtk, but every completion clears the flags below.
        if (entry.Animation.name == "attack" || entry.Animation.name == "attack2" || entry.Animation.name == "skill")
        {
            if (entry.Animation.name == "attack2")
            {
                // After attack2 the next roll is forced to 0, so the following attack is always a
                // normal one.
                randomAtk = 0;
            }
            else
            {
                // The integer Range excludes its upper bound, so this yields 0..9.
                randomAtk = UnityEngine.Random.Range(0, 10);
            }
            current_time = 0f;
        }
        count = 0;
        isSkill = false;
        isattack = false;
    }
    void ActiveSkill(Spine.TrackEntry entry, Spine.Event e)
    { 
        // Dispatches on the Spine event name: attack, attack2, or any other name, which is treated
        // as the skill.
        if (e.Data.Name == "attack")
        {
            checkSound(0);
            // All three cases use AtkorSkill 2, so the bullet carries plain damageHero. The item
            // only changes which prefab is fired.
            if (!isItem)
            {
                Showbullet(2, new Vector3(0.6f, 0.4f, 0f), bulletPrefab, 750, false, false);
            }
            else if (item.TypeOfItem == 1)
            {
                Showbullet(2, new Vector3(0.6f, 0.4f, 0f), bulletReduceArmor, 750, false, false);
            }
            else if (item.TypeOfItem == 2)
            {
                Showbullet(2, new Vector3(0.6f, 0.4f, 0f), bulletFreeze, 750, false, false);
            }
        }
        else if (e.Data.Name == "attack2")
        {
            // count makes the attack2 sound play once even if the event fires more than once.
            // AnimationComplete clears it.
            if (count == 0)
            {
                checkSound(1);
                count++;
            }
            if (typeHeroes == 6) //Miss Fortune
            {
                // Spawns 16 bullets for show, then after 0.15 s runs five area hits 0.1 s apart.
                StartCoroutine(Showbullet2MissforTurn());
                StartCoroutine(CauseDmgAndSock());
            }
            else
            {
                // Runs before the bullet so item changes to damageHero, isRepelEnemy and
                // isSockEnemy (types 4, 8, 10) apply to this shot.
                if (isItem2)
                {
                    checkSpecialItem();
                }
                if (typeHeroes != 4)
                {
                    Showbullet(0, new Vector3(0.6f, 0.4f, 0f), bullet2Prefab, 750, isRepelEnemy, isSockEnemy);
                }
                else
                {
                    // Hero 4 hits every enemy left of x 6.5 with the attack2 multiplier instead of
                    // firing a bullet.
                    KillAllEnemy(0);
                }
                // Undoes item type 4's x5 so it lasts for this one attack2 only.
                damageHero = curDmg;
            }
        }
        else
        {
            // Any other event name is the skill, and its effect depends on the hero.
            switch (typeHeroes)
            {
                case 0:
                    Showbullet(1, new Vector3(0.6f, 0.4f, 0f), skillPrefab, 1000, false, false);
                    break;
                case 1:
                    SkillMiranaOrZeus();
                    break;
                case 2:
                    Showbullet(1, new Vector3(0f, 0f, 0f), skillPrefab, 650, false, false);
                    break;
                case 3:
                    SkillMiranaOrZeus();
                    break;
                case 4:
                    // Skill damage is damageHero × (1 + skill attack multiplier).
                    Skill((int)(damageHero + (damageHero * InfoSkillBasic1.attack)));
                    break;
                case 5:
                    Skill((int)(damageHero + (damageHero * InfoSkillBasic1.attack)));
                    break;
                case 6: //Miss Fortune
                    StartCoroutine(SkillMiss());
                    break;
                case 7:
                    // Two thirds of skill damage. Example: 300 × (1 + 0.5) = 450, and 450 × 2 / 3
                    // = 300 in integer math.
                    Skill((int)(damageHero + (damageHero * InfoSkillBasic1.attack)) * 2/3);
                    break;
                case 8:
                    // Hero 8's skill restores castle HP instead of dealing damage.
                    _UIGamePlay.GetComponent<UIGamePlayController>().BuffHPCastle();
                    break;
                case 9:
                    Skill((int)(damageHero + (damageHero * InfoSkillBasic1.attack)));
                    break;
                case 10:
                    // Shows the falling effect and separately deals area damage with a 2 s stun
                    // after 0.2 s.
                    StartCoroutine(ShowSkillTraxex());
                    StartCoroutine(CauseDmgAndSockTraxex());
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Picks a sound from hero and type: 0 is attack, 1 is attack2, 2 is skill. Hero 6 plays one
    /// sound for every type.
    /// </summary>
    void checkSound(int type)
    {
        switch (typeHeroes)
        {
            case 0:
                if (type == 0)
                {
                    AudioController.Instance.SoundHeroWinAtk1();
                }
                else if (type == 1)
                {
                    AudioController.Instance.SoundHeroWinAtk2();
                }
                else
                {
                    AudioController.Instance.SoundHeroWinSkill();
                }
                break;
            case 1:
                if (type == 0)
                {
                    AudioController.Instance.SoundHeroZeusAtk1();
                }
                else if (type == 1)
                {
                    AudioController.Instance.SoundHeroZeusAtk2();
                }
                else
                {
                    AudioController.Instance.SoundHeroZeusSkill();
                }
                break;
            case 2:
                if (type == 0)
                {
                    AudioController.Instance.SoundHeroRexxaAtk1();
                }
                else if (type == 1)
                {
                    AudioController.Instance.SoundHeroRexxaAtk2();
                }
                else
                {
                    AudioController.Instance.SoundHeroRexxaSkill();
                }
                break;
            case 3:
                if (type == 0)
                {
                    AudioController.Instance.SoundHeroMiranaAtk1();
                }
                else if (type == 1)
                {
                    AudioController.Instance.SoundHeroWinAtk2();
                }
                else
                {
                    AudioController.Instance.SoundHeroMiranaSkill();
                }
                break;
            case 4:
                if (type == 0)
                {
                    AudioController.Instance.SoundHeroYurAtk1();
                }
                else if (type == 1)
                {
                    AudioController.Instance.SoundHeroYurAtk2();
                }
                else
                {
                    AudioController.Instance.SoundHeroYurSkill();
                }
                break;
            case 5:
                if (type == 0)
                {
                    AudioController.Instance.SoundHeroPandaAtk1();
                }
                else if (type == 1)
                {
                    AudioController.Instance.SoundHeroPandaAtk2();
                }
                else
                {
                    AudioController.Instance.SoundHeroPandaSkill();
                }
                break;
            case 6:
                AudioController.Instance.SoundHeroMissAtk1();
                break;
            case 7:
                if (type == 0)
                {
                    AudioController.Instance.SoundHeroRylaiAtk1();
                }
                else if (type == 1)
                {
                    AudioController.Instance.SoundHeroRylaiAtk2();
                }
                else
                {
                    AudioController.Instance.SoundHeroRylaiSkill();
                }
                break;
            case 8:
                if (type == 0)
                {
                    AudioController.Instance.SoundHeroOmniAtk1();
                }
                else if (type == 1)
                {
                    AudioController.Instance.SoundHeroOmniAtk2();
                }
                else
                {
                    AudioController.Instance.SoundHeroOmniSkill();
                }
                break;
            case 9:
                if (type == 0)
                {
                    AudioController.Instance.SoundHeroDemonAtk1();
                }
                else if (type == 1)
                {
                    AudioController.Instance.SoundHeroDemonAtk2();
                }
                else
                {
                    AudioController.Instance.SoundHeroDemonSkill();
                }
                break;
            case 10:
                if (type == 0)
                {
                    AudioController.Instance.SoundHeroTraxexAtk1();
                }
                else if (type == 1)
                {
                    AudioController.Instance.SoundHeroTraxexAtk2();
                }
                else
                {
                    AudioController.Instance.SoundHeroTraxexSkill();
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Starts the skill animation. isSkill keeps Update from replacing it until it completes.
    /// </summary>
    public void UseSkill()
    {
        isSkill = true;
        SetAnim("skill", false);
        checkSound(2);
    }
    void SetAnim(string name, bool loop)
    {
        // Skips if the animation is already current, so Update can call this every frame without
        // restarting a looping stand.
        if (skeletonHeroes.AnimationName != name)
        {
            
            skeletonHeroes.state.SetAnimation(0, name, loop);
        }
    }

    /// <summary>
    /// AtkorSkill 0 uses the attack2 multiplier from InfoSkillBasic3, 1 uses the skill multiplier,
    /// and anything else uses plain damageHero. The bullet aims at the cast target, or at world
    /// point (5, 0) when there is none.
    /// </summary>
    void Showbullet(int AtkorSkill, Vector3 posAdd, GameObject prefab, float force, bool aRepel, bool aSock)
    {
        Vector2 dir;
        if (hit.collider != null && !hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath)
        {
            dir = hit.collider.transform.position - transform.position;
        }
        else
        {
            dir = new Vector3(5, 0, 0) - transform.position;
        }
        // Rotates the bullet about z to face its travel direction.
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        GameObject bullet = Instantiate(prefab, transform.position + posAdd, Quaternion.Euler(new Vector3(0, 0, angle)));
        // The direction is normalized, so the push depends only on force and not on the distance
        // to the target.
        bullet.GetComponent<Rigidbody2D>().AddForce(dir.normalized * force);
        if (AtkorSkill == 0)
        {
            bullet.GetComponent<BulletController>().damageBl = (int)(damageHero + damageHero * InfoSkillBasic3.attack2);
        }
        else if (AtkorSkill == 1)
        {
            bullet.GetComponent<BulletController>().damageBl = (int)(damageHero + damageHero * InfoSkillBasic1.attack);
        }
        else
        {
            bullet.GetComponent<BulletController>().damageBl = damageHero;
        }
        bullet.GetComponent<BulletController>().maxCritRate = critRate;
        bullet.GetComponent<BulletController>().dmgReduce = damageReduce;
        bullet.GetComponent<BulletController>().isRepel = aRepel;
        bullet.GetComponent<BulletController>().isSock = aSock;
        bullet.GetComponent<BulletController>().percentArp = arp;
        bullet.GetComponent<BulletController>().UIGamePlay = _UIGamePlay;
    }
    /// <summary>
    /// Sixteen visual bullets, 0.03 s apart, at random points in x −2.3..4.5 and y −1.8..1.5. No
    /// damage values are set on them.
    /// </summary>
    IEnumerator Showbullet2MissforTurn()
    {
        for (int i = 0; i < 16; i++)
        {
            yield return new WaitForSeconds(0.03f);
            Instantiate(bullet2Prefab, new Vector3(UnityEngine.Random.Range(-2.3f, 4.5f), UnityEngine.Random.Range(-1.8f, 1.5f), 0), Quaternion.identity);
        }
    }
    IEnumerator CauseDmgAndSock()
    {
        yield return new WaitForSeconds(0.15f);
        // Resets the counter so ShowSkillMissforTurn runs exactly five passes from here.
        count = 0;
        ShowSkillMissforTurn();
    }
    IEnumerator CauseDmgAndSockTraxex()
    {
        yield return new WaitForSeconds(0.2f);
        KillAllEnemy(1);
    }
    /// <summary>
    /// Calls itself through Invoke every 0.1 s while count is below 5. Starting from 0, that gives
    /// five KillAllEnemy(0) hits.
    /// </summary>
    void ShowSkillMissforTurn()
    {
        if (count < 5)
        {
            count++;
            KillAllEnemy(0);
            Invoke("ShowSkillMissforTurn", 0.1f);
        }
        else
        {
            CancelInvoke("ShowSkillMissforTurn");
        }
    }
    /// <summary>
    /// Same random scatter as the other hero's version, using skillPrefab 0.02 s apart.
    /// </summary>
    IEnumerator ShowSkillTraxex()
    {
        for (int i = 0; i < 16; i++)
        {
            yield return new WaitForSeconds(0.02f);
            Instantiate(skillPrefab, new Vector3(UnityEngine.Random.Range(-2.3f, 4.5f), UnityEngine.Random.Range(-1.8f, 1.5f), 0), Quaternion.identity);
        }
    }
    /// <summary>
    /// Spawns the skill effect on the live target, or at (5, 0). The effect's CompleteSkeletonAnim
    /// receives the damage and stats to apply.
    /// </summary>
    void Skill(int dmg)
    {
        GameObject skill;
        if (hit.collider != null && !hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath)
        {
            skill = Instantiate(skillPrefab, hit.collider.transform.position, Quaternion.identity);
        }
        else
        {
            skill = Instantiate(skillPrefab, new Vector3(5, 0), Quaternion.identity);
        }

        skill.GetComponent<CompleteSkeletonAnim>().damage = dmg;
        skill.GetComponent<CompleteSkeletonAnim>().maxCritRate = critRate;
        skill.GetComponent<CompleteSkeletonAnim>().dmgReduce = damageReduce;
        skill.GetComponent<CompleteSkeletonAnim>().armorPene = arp;
    }
    /// <summary>
    /// critRate is a percentage. At 25, rolls below 25 from 0..100 crit, a 25% chance.
    /// </summary>
    void randomCrit()
    {
        float rd = UnityEngine.Random.Range(0f, 100f);
        if (rd < critRate)
        {
            ishaveCrit = true;
        }
        else
        {
            ishaveCrit = false;
        }
    }
    /// <summary>
    /// Hits every living enemy in AllEnemy wherever it is, spawns the effect on each, and rolls
    /// crit separately per enemy.
    /// </summary>
    void SkillMiranaOrZeus()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            randomCrit();
            if (!GameManager.AllEnemy[i].GetComponent<EnemyController>().isDeath)
            {
                GameObject skill = Instantiate(skillPrefab, GameManager.AllEnemy[i].transform.position, Quaternion.identity);
                GameManager.AllEnemy[i].GetComponent<EnemyController>().get_hit((int)(damageHero + (damageHero * InfoSkillBasic1.attack)), ishaveCrit, damageReduce, arp);
            }
        }
    }
    /// <summary>
    /// Fires ten volleys of four bullets, 0.2 s apart. Each bullet carries half the skill damage.
    /// </summary>
    IEnumerator SkillMiss()
    {
        Vector2 dir;
        if (hit.collider != null && !hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath)
        {
            dir = hit.collider.transform.position - transform.position;
        }
        else
        {
            dir = new Vector3(5, 0, 0) - transform.position;
        }

        // The aim is fixed once before the loop, so later volleys keep the first target's
        // direction.
        for (int j = 0; j < 10; j++)
        {
            for (int i = 0; i < 4; i++)
            {
                // The fan's vertical offsets are +0.6, 0, −0.6 and −1.2 on the aim vector.
                Vector2 newDir = new Vector2(dir.x, dir.y + 0.6f - 0.6f * i);
                float angle = Mathf.Atan2(newDir.y, newDir.x) * Mathf.Rad2Deg;
                GameObject bullet = Instantiate(bulletPrefab, transform.position + new Vector3(0.6f, 0.4f, 0f), Quaternion.Euler(new Vector3(0, 0, angle)));
                // newDir is not normalized, so the push grows with distance to the target.
                bullet.GetComponent<Rigidbody2D>().AddForce(newDir * 80);
                bullet.GetComponent<BulletController>().type = 0;
                bullet.GetComponent<BulletController>().damageBl = (int)((damageHero + (damageHero * InfoSkillBasic1.attack)) / 2);
                bullet.GetComponent<BulletController>().maxCritRate = critRate;
                bullet.GetComponent<BulletController>().dmgReduce = damageReduce;
                bullet.GetComponent<BulletController>().percentArp = arp;                
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    /// <summary>
    /// Hits every enemy with x below 6.5 directly, with no bullet. Type 0 uses the attack2
    /// multiplier and other types use the skill multiplier. Heroes 6 and 10 also stun, for 1.5 s
    /// and 2 s.
    /// </summary>
    void KillAllEnemy(int type)
    {
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i].transform.position.x < 6.5f)
            {
                randomCrit();
                if (type == 0)
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().get_hit((int)(damageHero + (damageHero * InfoSkillBasic3.attack2)), ishaveCrit, damageReduce, arp);
                }
                else
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().get_hit((int)(damageHero + (damageHero * InfoSkillBasic1.attack)), ishaveCrit, damageReduce, arp);
                }
                if (typeHeroes == 6)
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Sock(1.5f);
                }
                else if (typeHeroes == 10)
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Sock(2f);
                }
            }
        }
    }
    /// <summary>
    /// Item effects for attack2. Type 0 does nothing here even though it sets isItem2.
    /// </summary>
    void checkSpecialItem()
    {
        switch (item.TypeOfItem)
        {
            case 0:
                break;
            case 3:
                // Halves from curTime rather than timeAttack, so repeated triggers do not stack.
                // AfterSpecial restores it after 6 s.
                timeAttack = curTime / 2;
                StartCoroutine(AfterSpecial());
                break;
            case 4:
                // Set from curDmg, so it is always five times base. ActiveSkill resets it after
                // this shot.
                damageHero = curDmg * 5;
                break;
            case 6:
                // Types 6 and 7 fire an extra slow bullet alongside the attack2 bullet.
                Showbullet(2, new Vector3(0.6f, 0.4f, 0f), bulletCheat, 150, false, false);
                break;
            case 7:
                Showbullet(2, new Vector3(0.6f, 0.4f, 0f), bulletFreeze, 120, false, false);
                break;

            case 8:
                // Types 8 and 10 set flags that stay on for all later attack2 bullets.
                isSockEnemy = true;
                break;
            case 9:
                ShowThunder();
                break;
            case 10:
                isRepelEnemy = true;
                break;
            default:
                break;
        }
    }
    IEnumerator AfterSpecial()
    {
        yield return new WaitForSeconds(6f);
        timeAttack = curTime;
    }
    /// <summary>
    /// Spawns a thunder effect carrying plain damageHero on the live target only. With no target,
    /// nothing happens.
    /// </summary>
    void ShowThunder()
    {
        GameObject thunder;
        if (hit.collider != null && !hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath)
        {
            thunder = Instantiate(Resources.Load("Effect/EffThunder"), hit.collider.transform.position, Quaternion.identity) as GameObject;

            thunder.GetComponent<CompleteSkeletonAnim>().damage = damageHero;
            thunder.GetComponent<CompleteSkeletonAnim>().maxCritRate = critRate;
            thunder.GetComponent<CompleteSkeletonAnim>().dmgReduce = damageReduce;
            thunder.GetComponent<CompleteSkeletonAnim>().armorPene = arp;
        }
    }
}
