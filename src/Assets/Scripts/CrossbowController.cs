/*
 * Aims and fires a crossbow at enemies, either automatically or towards the player's touch. Start
 * picks the arm sprite, arrow count and bow skin from the castle level, then hooks two Spine
 * callbacks. Each frame, Update advances a cooldown timer, turns the crossbow and requests the
 * attack animation once the timer passes timeAttack. The Spine "attack" event then calls Shoot,
 * which spawns up to five arrows through LoadBullet. When the attack animation completes, the
 * timer resets and the crossbow returns to idle. The public totem methods permanently rescale
 * damage, attack interval, crit and armour penetration each time they are called.
 */
using UnityEngine;
using Facebook.Unity;
using System;
using Spine.Unity;
using Spine;
using Spine.Unity.Examples;
public class CrossbowController : MonoBehaviour {
    LayerMask LayerMask1;
    RaycastHit2D hit;
    public Transform pointAttack;// điểm tấn công của cung
    Vector2 direction;
    public tk2dSprite spriteBaseArm;
    public SkeletonAnimation skeleton;
    int numberArrow;
    public int damageCrossbow;// sát thương của cung
    float current_time = 0;// thời gian giữa 2 lần bắn
    public float timeAttack;// tần suất bắn
    public float critRate; // tỷ lệ bạo kích
    public float numberrepel; // tỷ lệ đẩy lùi
    public float armorPene; // tỷ lệ phá giáp
    bool haveRepel;//có bị đẩy lùi hay không
    bool isAttacking;
    public GameObject bulletPrefab;// đạn của cung

    string[] spriteArrow = new string[5] { "arrow", "arrow2", "arrow3", "arrow4", "arrow5" };
    string[] nameSkin = new string[5] { "Bow1", "Bow2", "Bow3", "Bow4", "Bow5" };
    Vector3 posLook;
    // Use this for initialization
    void Start() {
        // Mask of every layer except Bullet and Castle, so the auto-aim box cast passes through
        // arrows and the castle.
        LayerMask1 = ~((1 << LayerMask.NameToLayer("Bullet")) | (1 << LayerMask.NameToLayer("Castle")));
        SetBaseArm();
        SetNumberArrow();
        skeleton.state.Complete += AnimComplete;
        skeleton.state.Event += ActiveSkill;
    }

    void SetBaseArm() {
        // Arm sprite tiers: below 25, 25 to 69, and 70 and above.
        if (GameManager.levelCastle < 25) {
            spriteBaseArm.SetSprite("armBase");
        }
        else if (GameManager.levelCastle < 70) {
            spriteBaseArm.SetSprite("armBase2");
        }
        else {
            spriteBaseArm.SetSprite("armBase3");
        }
    }
    void SetNumberArrow() {
        // Castle level sets the arrow count: level 30 is not below 25 but is below 45, giving 3
        // arrows, skin Bow3 and arrow sprite arrow3.
        if (GameManager.levelCastle < 10) {
            numberArrow = 1;
        }
        else if (GameManager.levelCastle < 25) {
            numberArrow = 2;
        }
        else if (GameManager.levelCastle < 45) {
            numberArrow = 3;
        }
        else if (GameManager.levelCastle < 70) {
            numberArrow = 4;
        }
        else {
            numberArrow = 5;
        }
        skeleton.initialSkinName = nameSkin[numberArrow - 1];
        // Re-initialising with overwrite applies the chosen skin and rebuilds the animation state,
        // which is why Start subscribes to skeleton.state only after this call.
        skeleton.Initialize(true);
    }
    // Update is called once per frame
    void Update() {
        if (!GameManager.isStop) {
            current_time += Time.deltaTime;
            if (UIGamePlayController.isAuto) {
                // A box 0.1 wide and 5 tall is swept 8 units right from pointAttack; the result
                // stays in hit so Shoot aims at the same collider later.
                hit = Physics2D.BoxCast(pointAttack.position, new Vector2(0.1f, 5f), 0, Vector2.right, 8, LayerMask1);
                if (hit.collider != null) {
                    if (!hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath) {
                        LookAtPos(hit.collider.transform.position);
                        // While an attack plays, the timer is still above timeAttack, so attack
                        // keeps being requested and SetAnimCrossbow leaves it running until
                        // AnimComplete resets the timer.
                        if (current_time > timeAttack) {
                            SetAnimCrossbow("attack", false);
                        }
                        else {
                            SetAnimCrossbow("idle", true);
                        }
                    }
                }
            }
            else {
                if (Input.touchCount > 0) {
                    Ray angle_origin = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    angle_origin.origin = new Vector3(angle_origin.origin.x, angle_origin.origin.y, -5);
                    // Only a touch whose first 3D hit on the Default layer is named Arena and lies
                    // right of x = -3 changes the aim; posLook keeps the last accepted point for
                    // Shoot.
                    RaycastHit[] hits_angle = Physics.RaycastAll(angle_origin, 20f, (1 << LayerMask.NameToLayer("Default")));
                    if (hits_angle.Length > 0) {
                        if (hits_angle[0].collider.gameObject.name == "Arena") {
                            if (angle_origin.origin.x > -3.0f) {
                                posLook = angle_origin.origin;
                                LookAtPosNow(new Vector2(angle_origin.origin.x, angle_origin.origin.y));
                            }
                        }
                    }
                }
                // Manual mode fires on cooldown whether or not the screen is touched, towards the
                // last stored posLook.
                if (current_time > timeAttack) {
                    SetAnimCrossbow("attack", false);
                }
                else {
                    SetAnimCrossbow("idle", true);
                }
            }
        }
    }
    void ActiveSkill(TrackEntry entry, Spine.Event e) {
        // Arrows spawn on the animation's "attack" event, not when the animation starts.
        if (e.ToString() == "attack") {
            Shoot();
        }
    }
    void AnimComplete(TrackEntry entry) {
        if (entry.Animation.name == "attack") {
            // Cooldown counts from the end of the attack animation.
            current_time = 0;
            SetAnimCrossbow("idle", true);
        }
    }
    void SetAnimCrossbow(string name, bool loop) {
        // Skipping a same-name request keeps a running animation from restarting every frame.
        if (skeleton.AnimationName != name) {
            skeleton.state.SetAnimation(0, name, loop);
        }
    }
    /// <summary>
    /// Gọi khi sign lên 
    /// </summary>
    public void SetDmgCrossBowAgain() {
        // Compounds on the current value in integer arithmetic, so small bonuses truncate: 100 at
        // 15 percent gives 115, but 7 at 10 percent stays 7. The totem level is 1-based.
        damageCrossbow = damageCrossbow + damageCrossbow * GameManager.InfoTotem[3][GameManager.levelTotem[3] - 1] / 100;
    }
    /// <summary>
    /// Gọi khi sign lên 
    /// </summary>
    public void SetAttackSpeedCrossBowAgain() {
        // Shortens the interval by the totem percentage of its current value: 1.0 s at 20 gives
        // 0.8 s, and repeated calls compound.
        timeAttack = timeAttack - timeAttack * GameManager.InfoTotem[1][GameManager.levelTotem[1] - 1] / 100;
    }
    /// <summary>
    /// Gọi khi sign lên 
    /// </summary>
    public void SetCritCrossBowAgain() {
        // The same totem entry is added to both crit rate and armour penetration.
        critRate = critRate + GameManager.InfoTotem[5][GameManager.levelTotem[5] - 1];
        armorPene = armorPene + GameManager.InfoTotem[5][GameManager.levelTotem[5] - 1];
    }
    void Shoot() {
        AudioController.Instance.SoundCrossBow();
        if (UIGamePlayController.isAuto) {
            if (hit.collider != null) {
                // Aims at the collider stored by the last box cast; in auto mode with no collider,
                // nothing is fired.
                direction = hit.collider.transform.position - this.transform.position;
                LoadBullet(direction);
                // Extra arrows fan out by adding vertical offsets of +0.3, -0.3, -0.65 and +0.65
                // to the aim vector, in that order.
                if (numberArrow > 1) {
                    LoadBullet(direction + new Vector2(0, 0.3f));
                }
                if (numberArrow > 2) {
                    LoadBullet(direction - new Vector2(0, 0.3f));
                }
                if (numberArrow > 3) {
                    LoadBullet(direction - new Vector2(0, 0.65f));
                }
                if (numberArrow > 4) {
                    LoadBullet(direction + new Vector2(0, 0.65f));
                }
            }
        }
        else {
            // posLook is zero until a valid touch has been stored.
            direction = posLook - this.transform.position;
            LoadBullet(direction);
            if (numberArrow > 1) {
                LoadBullet(direction + new Vector2(0, 0.3f));
            }
            if (numberArrow > 2) {
                LoadBullet(direction - new Vector2(0, 0.3f));
            }
            if (numberArrow > 3) {
                LoadBullet(direction - new Vector2(0, 0.65f));
            }
            if (numberArrow > 4) {
                LoadBullet(direction + new Vector2(0, 0.65f));
            }
        }
    }
    void LoadBullet(Vector2 dir) {
        // Repel is rolled for each arrow, so arrows of one volley can differ.
        CheckRepelEnemy();
        float rot_z = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        GameObject bullet = Instantiate(bulletPrefab, this.transform.position + new Vector3(0.25f, 0.03f, 0), Quaternion.Euler(0f, 0f, rot_z));
        bullet.GetComponent<tk2dSprite>().SetSprite(spriteArrow[numberArrow - 1]);
        bullet.GetComponent<BulletController>().damageBl = damageCrossbow;
        bullet.GetComponent<BulletController>().maxCritRate = critRate;
        bullet.GetComponent<BulletController>().isRepel = haveRepel;
        bullet.GetComponent<BulletController>().percentArp = armorPene;
        // The direction is normalised, so every arrow gets the same force of 800 whatever its
        // offset.
        bullet.GetComponent<Rigidbody2D>().AddForce(dir.normalized * 800);
    }
    void CheckRepelEnemy() {
        haveRepel = false;
        float repelRate = UnityEngine.Random.Range(0f, 100f);
        // Percent chance: castle repel plus the talent 6 value at the current talent level, used
        // directly as the index; 10 plus 5 gives 15 percent.
        if (repelRate < GameManager.RepelCastle + GameManager.InfoTalent[6][GameManager.levelTalent[6]]) {
            haveRepel = true;
        }
    }
    void LookAtPos(Vector3 posToLook) {
        Vector3 diff = new Vector3(posToLook.x + 0.3f, posToLook.y, posToLook.z) - transform.position;
        float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        Quaternion rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
        // Eases towards the target angle each frame; LookAtPosNow below snaps instead, for touch
        // aiming.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 10f);
    }
    void LookAtPosNow(Vector3 posToLook) {
        Vector3 diff = new Vector3(posToLook.x + 0.3f, posToLook.y, posToLook.z) - transform.position;
        float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        Quaternion rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
        transform.rotation = rotation;
    }
}
