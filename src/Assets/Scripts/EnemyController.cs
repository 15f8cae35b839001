/*
 * Runs one enemy: walking left, attacking the castle, taking arrow damage, crowd-control states,
 * and death with loot. A caller fills stats through SetDataEnemy, SetDataEnemy2 or SetDataEnemy3,
 * which all funnel into DataTrust. Update then drives AllAnimEnemy each frame, which raycasts left
 * and either walks or plays attack on a cooldown. The Spine "attack" event either fires a bullet
 * or damages the castle directly. get_hit applies armour and crit, updates the clipped health bar
 * and, at zero health, runs the death sequence, loot drops and the EnemyKilled event. The public
 * Sock, Slow, ShowSheep and Repel methods share the speed, curSpeed and state flags, and Invoke
 * timers restore them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using Spine.Unity.Modules;
using System;
using Spine.Unity;
using Spine;
using DG.Tweening;
namespace Spine {
    public class EnemyController : MonoBehaviour {
        SkeletonAnimation skeletonEnemy;
        public Transform attack;
        LayerMask LayerMask1;
        RaycastHit2D hit;
        public tk2dClippedSprite clipHealthEnemy;// thanh máu của enemy
        public GameObject _parent;
        public GameObject barHp;
        public GameObject EffHit;
        public GameObject coin;
        public GameObject diamond;
        public GameObject energy;
        public GameObject Blood;
        public GameObject textCoin;
        public GameObject textDiamond;
        public GameObject bulletEnemy;
        GameObject effSock;
        GameObject _UIGamePlay;
        GameObject _SpawnEnemy;
        GameObject _isBoss;
        public float curHpEnemy;// máu của quái
        float current_time = 0;// thời gian tính giữa 2 lần tấn công
        /// <summary>
        /// Unmodified speed from DataTrust; stun and slow change speed and later reset it from this
        /// value.
        /// </summary>
        float curSpeed; //tốc độ đi hiện tại của quái
        /// <summary>
        /// Slowed speed kept so EndSock can return to it while a slow is still active.
        /// </summary>
        float speedSlow;// tốc độ khi bị làm chậm
        public float speed = 1;// tốc độ đi
        public float distanceAttack;// khoảng cách có thể tấn công của quái
        public float _maxHP;// máu tối đa của quái
        float timeAttack;// time tấn công
        float armor; // giáp của quái
        /// <summary>
        /// Percent chance of a soul drop: 5 for bosses, 0.8 otherwise.
        /// </summary>
        float percentSoul;
        public int typeOfEnemy;// loài của quái
        public int damageEnemy;// sát thương gây ra của quái
        int goldnum;
        int goldpro;
        int showgoldnum;
        int magicpro;
        int magicnum;
        int numberenergy;
        int equipcolor;
        int equiphud;
        int isBoss;
        public bool isDeath;// quái có chết hay ko
        bool isAttacking; // quái có đang đánh ko
        bool isSock; // quái có bị choáng ko
        bool isSlow;// quái có bị làm chậm hay ko
        bool isSheep; // quái có bị biến thành cừu hay ko
        /// <summary>
        /// Set for the first 0.5 s after spawning by ShieldAfterInstance; get_hit ignores hits
        /// while it is set.
        /// </summary>
        bool isShield;// quái có đc tạo khiên hay ko
        /// <summary>
        /// Damage from the latest applied hit, shown by the damage text and used by the health bar.
        /// </summary>
        int damageTrust;
        public event EventHandler EnemyKilled;
        void Start() {
            SetPosition();
            SetSkeleton();
            _UIGamePlay = GameObject.FindGameObjectWithTag("UIGamePlay");
            // The forward raycast skips the Enemy, Bullet and Shield layers, so other enemies and
            // projectiles neither block walking nor trigger attacks.
            LayerMask1 = ~((1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("Bullet"))
                | (1 << LayerMask.NameToLayer("Shield")));
            if (typeOfEnemy == (int)EnemyType.Sheep) {// là cừu thì tồn tại 3s
                // A sheep reverts after 3 s through DestroySheep unless it is killed first, which
                // cancels this timer.
                Invoke("DestroySheep", 3.0f);
            }
            StartCoroutine(ShieldAfterInstance());
        }
        IEnumerator ShieldAfterInstance() {
            isShield = true;
            yield return new WaitForSeconds(0.5f);
            isShield = false;
        }
        public void SetClipHP() {
            // Clips the bar from the left by the lost fraction: 30 of 120 HP gives x = 0.75.
            clipHealthEnemy.ClipRect = new Rect(1 - curHpEnemy / _maxHP, 0, 1f, 1f);
        }


        void Update() {
            // The attack timer keeps running while the game is stopped or the enemy is dead.
            current_time += Time.deltaTime;
            if (!isDeath) {
                if (!GameManager.isStop) {
                    if (typeOfEnemy != (int)EnemyType.Sheep) {
                        AllAnimEnemy();
                    }
                    else {
                        SetAnim("stand", true);
                    }
                }
                else {
                    SetAnim("stand", true);
                }
            }
        }
        void SetSkeleton() {
            skeletonEnemy = GetComponent<SkeletonAnimation>();
            skeletonEnemy.state.Complete += AnimationComplete;
            skeletonEnemy.state.Event += ActiveSkill;
        }
        /// <summary>
        /// Hàm khởi tạo giá trị cho quái là level 1
        /// </summary>
        /// <param name="Info"></param>
        public void SetDataEnemy(level1 Info) {
            DataTrust(Info.maxhp, Info.attackdistance, Info.movespeed, Info.attackspeed, Info.attack, Info.defense,
                Info.isboss, Info.goldnum, Info.goldpro, Info.showgoldnum, Info.magicpro, Info.magicnum, Info.energy,
                Info.equipcolor, Info.equiphud);
        }
        /// <summary>
        ///  Hàm khởi tạo giá trị cho quái là level 2
        /// </summary>
        /// <param name="Info"></param>
        public void SetDataEnemy2(level2 Info) {
            // Level 2 data carries no equipment fields, so equiphud is 0 and checkItemDrop never
            // drops an item.
            DataTrust(Info.maxhp, Info.attackdistance, Info.movespeed, Info.attackspeed, Info.attack, Info.defense,
                Info.isboss, Info.goldnum, Info.goldpro, Info.showgoldnum, Info.magicpro, Info.magicnum, Info.energy,
                0, 0);
        }
        /// <summary>
        /// Hàm khởi tạo giá trị cho quái là level 3
        /// </summary>
        /// <param name="Info"></param>
        public void SetDataEnemy3(level3 Info) {
            DataTrust(Info.maxhp, Info.attackdistance, Info.movespeed, Info.attackspeed, Info.attack, Info.defense,
               Info.isboss, Info.goldnum, Info.goldpro, Info.showgoldnum, Info.magicpro, Info.magicnum, Info.energy,
               Info.equipcolor, Info.equiphud);
        }
        void DataTrust(float hpT, float distanceT, float speedT, float timeAtkT, int dmgEnemyT, int armorT, int isBossT,
          int goldnumT, int goldproT, int showgoldnumT, int magicproT, int magicnumT, int numberenergyT, int equipcolorT, int equiphudT) {
            _maxHP = hpT;
            // Raw stats are scaled: an attack distance of 300 becomes 1.5 units, and a move speed
            // of 50 becomes 0.5 units per second.
            distanceAttack = distanceT / 200;
            speed = speedT / 100;
            timeAttack = timeAtkT;
            damageEnemy = dmgEnemyT;
            armor = armorT;
            goldnum = goldnumT;
            goldpro = goldproT;
            showgoldnum = showgoldnumT;
            magicpro = magicproT;
            magicnum = magicnumT;
            numberenergy = numberenergyT;
            equipcolor = equipcolorT;
            equiphud = equiphudT;
            curHpEnemy = _maxHP;
            curSpeed = speed;
            isBoss = isBossT;
            if(isBoss == 1) {
                percentSoul = 5;
                IfisBoss();
            }
            else {
                percentSoul = 0.8f;
            }
        }
        void IfisBoss() {
            // Bosses are enlarged by a quarter and given a marker child, which ShowSheep and
            // AfterSheep hide and show.
            transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
            _isBoss = Instantiate(Resources.Load("isBoss")) as GameObject;
            _isBoss.transform.parent = this.transform;
            _isBoss.transform.localPosition = Vector3.zero;
        }
        void SetPosition() {
            Vector3 t = transform.position;
            // z copies y, so depth follows vertical position; this is set once at spawn.
            t.z = transform.position.y;
            transform.position = t;
        }
        void AnimationComplete(TrackEntry entry) {
            // Any finished animation other than run or stand restarts the cooldown. Every
            // completion also clears isAttacking, letting the enemy walk again when nothing is in
            // range.
            if (entry.animation.name != "run" && entry.animation.name != "stand") {
                current_time = 0;
            }
            isAttacking = false;
        }
        void ActiveSkill(TrackEntry entry, Event e) {
            // The listed types attack at range by spawning a bullet. All others hit the castle at
            // once through the collider from the last raycast, and nothing happens if that raycast
            // found none.
            if (e.Data.name == "attack") {
                if (typeOfEnemy == (int)EnemyType.OpenShell || typeOfEnemy == (int)EnemyType.Caefo ||
                    typeOfEnemy == (int)EnemyType.Phuthuy || typeOfEnemy == (int)EnemyType.FireShell ||
                    typeOfEnemy == (int)EnemyType.Madao || (typeOfEnemy >= (int)EnemyType.Phap && typeOfEnemy <= (int)EnemyType.Napbom)
                     || typeOfEnemy == (int)EnemyType.Lieutruong || (typeOfEnemy > (int)EnemyType.BossKiemSi
                    && typeOfEnemy < (int)EnemyType.BossRingman)) {
                    ShowBulletEnemy();
                }
                else {
                    if (hit.collider != null) {
                        hit.collider.gameObject.GetComponent<CastleController>().get_hit(damageEnemy);
                    }
                }
            }
        }
        #region ANIM_ENEMY
        void AllAnimEnemy() {
            if (!isSheep && !isSock) {
                hit = Physics2D.Raycast(attack.position, -Vector2.right, distanceAttack, LayerMask1);
                if (hit.collider != null) {
                    // isAttacking stops walking until an animation completes, even if the target
                    // leaves range.
                    isAttacking = true;
                    // At exactly timeAttack, neither branch runs and the current animation
                    // continues.
                    if (current_time > timeAttack) {
                        SetAnim("attack", false);
                    }
                    else if (current_time < timeAttack) {
                        isAttacking = true;
                        SetAnim("stand", true);
                    }
                }
                else {
                    if (!isAttacking) {
                        SetAnim("run", true);
                        // Movement uses speed, which a stun sets to 0 and a slow reduces.
                        transform.Translate(-Vector2.right * speed * Time.deltaTime);
                    }
                }
            }
            else {
                // Stunned or sheep-hidden enemies stand still with their physics velocity cleared.
                SetAnim("stand", true);
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
        }
        void SetAnim(string nameAnim, bool loop) {
            if (skeletonEnemy.AnimationName != nameAnim) {
                skeletonEnemy.state.SetAnimation(0, nameAnim, loop);
            }
        }
        #endregion
        #region EVENT_FROM_CROSSBOW
        public void get_hit(int damage, bool isCrit, int armorReduce, float percentAmorPene) {
            if (!isShield) {
                if (!isSheep) {
                    // Worked example: 100 base with a 1.2 roll gives 120. Armour 60 with 10
                    // percent penetration loses 6, leaving 54. Then 120 / (1 + 0.7 × 54 / 120) =
                    // 91.25, stored as 91. A crit multiplies by 1.5 before armour.
                    float damageDeal = damage * UnityEngine.Random.Range(1.1f, 1.3f);
                    int armorPene = (int)(armor * percentAmorPene / 100);
                    // Armour loss is permanent for this enemy and clamped at 0, so each hit lowers
                    // the armour facing later hits.
                    armor = armor - armorReduce - armorPene;
                    if (armor < 0) {
                        armor = 0;
                    }
                    if (isCrit) {
                        damageDeal = damageDeal * 3 / 2;
                    }
                    damageTrust = (int)(damageDeal / (1 + 0.7f * armor / (damageDeal)));
                    curHpEnemy -= damageTrust;
                }
                if (!isDeath) {
                    barHp.SetActive(true);
                    // The bar is clipped further by this hit's fraction of max HP, added to the
                    // previous clip rather than recomputed from curHpEnemy.
                    clipHealthEnemy.ClipRect = new Rect(clipHealthEnemy.ClipRect.x + damageTrust / _maxHP, 0, 1f, 1f);
                    GameObject blood = Instantiate(Blood, transform.position + new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(0.8f, 1.4f), 0f), Quaternion.identity);
                    blood.GetComponent<TextMeshController>().numberTextMesh = damageTrust;
                    blood.GetComponent<TextMeshController>().isCrit = isCrit;
                    Instantiate(EffHit, transform.position + new Vector3(0f, UnityEngine.Random.Range(0.2f, 0.5f), 0f), Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360)));
                }
            }
            // This check sits outside the shield test, so it runs on any call once health is at or
            // below zero; isDeath makes it fire only once.
            if (curHpEnemy <= 0 && !isDeath) {
                isDeath = true;
                DestroyEverythingWhenDie();
                DeathExplode();
                CheckCoinDrop();
                CheckDiamondDrop();
                checkItemDrop();
                MPDrop();
                CheckProgressMission();
                // Soul drops happen only outside dragon mode and before stage 120.
                if (!GameManager.isDragon && GameManager.stage < 120) {
                    checkSoulHeroDrop();
                }
                // Killing a sheep also removes and destroys the enemy in _parent, which
                // DestroySheep treats as the original; the sheep itself fades out through
                // DeathExplode.
                if (typeOfEnemy == (int)EnemyType.Sheep) {
                    CancelInvoke("DestroySheep");
                    GameManager.AllEnemy.Remove(_parent);
                    Destroy(_parent);
                }
            }

        }

        void DestroyEverythingWhenDie() {
            // Pending stun and slow ends are cancelled so they cannot reset speed or animation
            // after death.
            CancelInvoke("EndSlow");
            CancelInvoke("EndSock");
            barHp.SetActive(false);
            if (effSock != null)
                Destroy(effSock);
        }

        void DeathExplode() {
            SetAnim("stand", true);
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // The collider is turned off so the corpse takes no further hits, and the body goes
            // kinematic after the ragdoll impulse.
            GetComponent<Collider2D>().enabled = false;
            GetComponent<ExplosionRagdoll2D>().isLeft = true;
            GetComponent<ExplosionRagdoll2D>().Apply();
            GetComponent<Rigidbody2D>().isKinematic = true;
            Invoke("changeColor", 1.0f);
        }
        void CheckProgressMission() {
            if (EnemyKilled != null) {
                EnemyKilled(this, EventArgs.Empty);
            }
        }
        void changeColor() {
            // Fades by 0.05 alpha every 0.05 s. From full alpha this takes about 21 ticks, roughly
            // one second, before the object is removed from AllEnemy and destroyed.
            skeletonEnemy.skeleton.a -= 0.05f;
            // The next tick is queued before the check and cancelled once alpha drops below zero.
            Invoke("changeColor", 0.05f);
            if (skeletonEnemy.skeleton.a < 0) {
                CancelInvoke("changeColor");
                GameManager.AllEnemy.Remove(this.gameObject);
                Destroy(this.gameObject);
            }
        }

        #endregion

        void ShowBulletEnemy() {
            // The bullet spawns up and left of the enemy, is pushed left with force 400, and
            // carries damageEnemy.
            GameObject bullet = Instantiate(bulletEnemy, transform.position + new Vector3(-0.4f, 0.4f, 0f), Quaternion.identity);
            bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 400f);
            bullet.GetComponent<BulletController>().damageBl = damageEnemy;
        }
        #region FROM_WITCH
        public void ShowSheep() {
            if (!isDeath && !isSheep) {
                isSheep = true;
                // The enemy becomes invisible and untouchable while the UI controller spawns a
                // sheep carrying its max and current HP.
                skeletonEnemy.skeleton.a = 0;
                GetComponent<BoxCollider2D>().enabled = false;
                barHp.SetActive(false);
                if (isBoss == 1) {
                    _isBoss.SetActive(false);
                }
                _UIGamePlay.GetComponent<UIGamePlayController>().InstanceSheep(this.gameObject, _maxHP, curHpEnemy);
            }
        }
        void DestroySheep() {
            if (_parent != null) {
                // _parent is the enemy hidden by ShowSheep. It is restored at the sheep's position
                // with the sheep's health, and its _parent then points at this sheep, which is
                // destroyed right after.
                _parent.GetComponent<EnemyController>().AfterSheep(transform.position);
                _parent.GetComponent<EnemyController>()._parent = this.gameObject;
                _parent.GetComponent<EnemyController>()._maxHP = _maxHP;
                _parent.GetComponent<EnemyController>().curHpEnemy = curHpEnemy;
            }
            GameManager.AllEnemy.Remove(gameObject);
            Destroy(gameObject);
        }
        public void AfterSheep(Vector3 posSheep) {
            transform.position = posSheep;
            isSheep = false;
            skeletonEnemy.skeleton.a = 1f;
            GetComponent<BoxCollider2D>().enabled = true;
            // The bar is recomputed from the copied health, but barHp stays hidden until the next
            // hit activates it.
            SetClipHP();
            if(isBoss == 1) {
                _isBoss.SetActive(true);
            }
        }
        #endregion
        void LoadResource(string folder, Vector3 pos, float force) {
            // Loads a prefab under GamePlay/, spawns it at the enemy position minus pos, and
            // pushes it left with the given force, carrying damageEnemy.
            GameObject bullet = Instantiate(Resources.Load("GamePlay/" + folder), transform.position - pos, Quaternion.identity) as UnityEngine.GameObject;
            bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * force);
            bullet.GetComponent<BulletController>().damageBl = damageEnemy;
        }
        void MPDrop() {
            // Energy always drops, carrying numberenergy, and slides 0.5 down over 0.4 s.
            GameObject energyT = Instantiate(energy, transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
            energyT.GetComponent<AllDropController>().number = numberenergy;
            energyT.transform.DOMoveY(energyT.transform.position.y - 0.5f, 0.4f).SetEase(Ease.Linear);
        }
        void CheckCoinDrop() {
            // Range(0, 100) returns 0 to 99, so goldpro is a percent chance: 0 never drops and 100
            // always does.
            int randomcoin = UnityEngine.Random.Range(0, 100);
            if (randomcoin < goldpro) {
                GameObject textT= Instantiate(textCoin, transform.position, Quaternion.identity);
                // The text shows the full amount; ShowCoin then splits it across coin objects.
                textT.GetComponent<TextMeshController>().numberTextMesh = goldnum;
                StartCoroutine(ShowCoin());
            }
        }

        void CheckDiamondDrop() {
            if (magicnum > 0) {
                int random = UnityEngine.Random.Range(0, 100);
                if (random < magicpro) {
                    GameObject textT = Instantiate(textDiamond, transform.position, Quaternion.identity);
                    textT.GetComponent<TextMeshController>().numberTextMesh = magicnum;
                    GameObject diamondT = Instantiate(diamond, transform.position, Quaternion.identity);
                    diamondT.GetComponent<AllDropController>().number = magicnum;
                    diamondT.transform.DOJump(new Vector3(transform.position.x + UnityEngine.Random.Range(-0.3f, 0.3f), transform.position.y, 0f), UnityEngine.Random.Range(2.0f, 2.4f), 1, 0.4f).SetEase(Ease.Linear);
                }
            }
        }

        void checkItemDrop() {
            int random = UnityEngine.Random.Range(0, 100);
            // equiphud is the percent chance and equipcolor the dropped item's type.
            if (random < equiphud) {
                GameObject item = Instantiate(Resources.Load("ItemDrop"), transform.position, Quaternion.identity) as GameObject;
                item.GetComponent<ItemDrop>().type = equipcolor;
                item.transform.DOJump(new Vector3(transform.position.x + UnityEngine.Random.Range(-0.3f, 0.3f), transform.position.y, 0f), UnityEngine.Random.Range(2.0f, 2.4f), 1, 0.4f).SetEase(Ease.Linear);
            }
        }
        void checkSoulHeroDrop() {
            float random = UnityEngine.Random.Range(0f, 100f);
            if (random < percentSoul) {
                GameObject item = Instantiate(Resources.Load("SoulHeroDrop"), transform.position, Quaternion.identity) as GameObject;
                item.transform.DOJump(new Vector3(transform.position.x + UnityEngine.Random.Range(-0.3f, 0.3f), transform.position.y, 0f), UnityEngine.Random.Range(2.0f, 2.4f), 1, 0.4f).SetEase(Ease.Linear);
            }
        }

        IEnumerator ShowCoin() {
            for (int i = 0; i < showgoldnum; i++) {
                GameObject _coin = Instantiate(coin, transform.position, Quaternion.identity);
                // Each coin gets the quotient, and the first goldnum % showgoldnum coins get one
                // more: 23 over 5 coins gives 5, 5, 5, 4, 4. With showgoldnum 0 the loop never
                // runs, so no division happens.
                _coin.GetComponent<AllDropController>().number = goldnum / showgoldnum;
                if (i < goldnum % showgoldnum) {
                    _coin.GetComponent<AllDropController>().number++;
                }
                _coin.transform.DOJump(new Vector3(transform.position.x + UnityEngine.Random.Range(-0.8f, 0.8f), transform.position.y + UnityEngine.Random.Range(-0.1f, 0.1f), 0f), UnityEngine.Random.Range(1.6f, 2.4f), 1, 0.5f).SetEase(Ease.Linear);
                yield return new WaitForSeconds(0.01f);
            }
        }
        public void Repel() {
            // Pushes the enemy 1 unit right, against its walking direction, over 0.2 s.
            transform.DOMoveX(transform.position.x + 1f, 0.2f).SetEase(Ease.Linear);
        }

        public void Sock(float time) {
            if (!isDeath) {
                // The stun effect is created only on the first stun. A repeat stun keeps it and
                // restarts the timer, so the stun lasts time from the latest call.
                if (!isSock) {
                    effSock = Instantiate(Resources.Load("Effect/EffSock")) as GameObject;
                    effSock.transform.parent = this.transform;
                    effSock.transform.localPosition = new Vector3(0f, 0.8f, 0f);
                }
                SetAnim("stand", true);
                isSock = true;
                speed = 0f;
                CancelInvoke("EndSock");
                Invoke("EndSock", time);
            }
        }
        public void Slow(float time, int percent) {
            // A slow that is already running is neither refreshed nor strengthened by another
            // call.
            if (!isDeath && !isSlow) {
                isSlow = true;
                // Removing red tints the skeleton cyan while slowed.
                skeletonEnemy.skeleton.r = 0;
                skeletonEnemy.skeleton.g = 1f;
                skeletonEnemy.skeleton.b = 1f;
                if (!isSock) {
                    // percent is in tenths: curSpeed 0.5 with percent 5 gives 0.25. While stunned,
                    // only speedSlow is stored, for EndSock to apply.
                    speed = (curSpeed * percent) / 10;
                }
                speedSlow = (curSpeed * percent) / 10;
                CancelInvoke("EndSlow");
                Invoke("EndSlow", time);
            }
        }
        void EndSock() {
            isSock = false;
            if (effSock != null)
                Destroy(effSock);
            // Speed returns to the slowed value if a slow is still active, otherwise to the base
            // speed.
            if (!isSlow) {
                speed = curSpeed;
            }
            else {
                speed = speedSlow;
            }
        }
        void EndSlow() {
            isSlow = false;
            // A stun that is still running keeps speed at 0; EndSock restores it later.
            if (!isSock) {
                speed = curSpeed;
            }
            skeletonEnemy.skeleton.r = 1f;
            skeletonEnemy.skeleton.g = 1f;
            skeletonEnemy.skeleton.b = 1f;
            if (!isDeath) {
                SetAnim("stand", true);
            }
        }
    }

}
