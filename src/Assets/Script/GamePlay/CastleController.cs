/*
 * Holds the castle's health, defence and star rating during a battle, and creates its crossbow. On
 * Start, stats are built from the town grade for the current castle level, flat bonuses and talent
 * tables. The crossbow prefab is then loaded and given damage, crit rate, attack interval and
 * armour penetration. A hit lowers health unless dodged, shrinks the clipped health bar, refreshes
 * the stars and calls Lose once when health reaches zero. Heals raise health up to the maximum.
 */
using UnityEngine;
using System;
public class CastleController : MonoBehaviour {
    private int star;
    private int def;
    public tk2dClippedSprite clipHealthHouse;
    public tk2dSprite[] spriteStars;
    public tk2dTextMesh textMeshlevelCastle;
    public GameObject textMeshHPAdd;

    public float healthMaxHouse;
    private float currentHealthHouse;
    private bool isExplode;

    private TownGrade InfoCastle;
    // Use this for initialization
    public UIGamePlayController _UIGamePlay;
    private GameObject crossbow;
    private SkillBasics skillbasic;
    
    void Start () {
        SetInfoCastle();
	}
    private void SetInfoCastle()
    {
        InfoCastle = ReadDataController.ds.GetTownGradeAtLevel(GameManager.levelCastle);
        textMeshlevelCastle.text = GameManager.levelCastle.ToString();
        textMeshlevelCastle.Commit();

        healthMaxHouse = (int)(
            InfoCastle.maxhp 
            + GameManager.HPCastle
            + GameManager.InfoTalent[4][GameManager.levelTalent[4]]);
        // Talent 7 adds a percentage on top of the flat total. For example, a total of 1000 with
        // talent value 10 gives 1000 + 100 = 1100.
        healthMaxHouse = (int)(healthMaxHouse 
            + healthMaxHouse * GameManager.InfoTalent[7][GameManager.levelTalent[7]] / 100);
        def = (int)(InfoCastle.defense + GameManager.DefCastle);
        def = def + def * GameManager.InfoTalent[5][GameManager.levelTalent[5]] / 100;

        currentHealthHouse = healthMaxHouse;
        InstanceCrossBow();
    }
    public void SetAttackSpeedAgain() {

        crossbow.GetComponentInChildren<CrossbowController>().SetAttackSpeedCrossBowAgain();
    }
    public void SetAttackAgain() {

        crossbow.GetComponentInChildren<CrossbowController>().SetDmgCrossBowAgain();
    }
    public void SetArmorAgain() {
        // Each call compounds another totem percentage onto the current defence. The totem table
        // is indexed by level minus one, unlike the talent tables.
        def = def + def * GameManager.InfoTotem[4][GameManager.levelTotem[4]-1] / 100;
    }
    public void SetCritAgain() {

        crossbow.GetComponentInChildren<CrossbowController>().SetCritCrossBowAgain();
    }

    private void InstanceCrossBow() {
        int damageCross = (int)(InfoCastle.attack + GameManager.AtkCastle);
        crossbow = Instantiate(Resources.Load("UIGamePlay/ArmBase")) as GameObject;
        crossbow.transform.parent = this.transform;
        crossbow.transform.localPosition = new Vector3(1.7f, 0f, 0f);
        crossbow.GetComponentInChildren<CrossbowController>().damageCrossbow = 
            damageCross + damageCross * GameManager.InfoTalent[0][GameManager.levelTalent[0]] / 100;
        crossbow.GetComponentInChildren<CrossbowController>().critRate = InfoCastle.critrate 
            + GameManager.InfoTalent[1][GameManager.levelTalent[1]];
        // Talent 3 is a percentage cut to a one-second interval, so a value of 20 gives 1 - 0.2 =
        // 0.8.
        crossbow.GetComponentInChildren<CrossbowController>().timeAttack = 1- GameManager.InfoTalent[3][GameManager.levelTalent[3]]/100f;
        //ArmorPene
        crossbow.GetComponentInChildren<CrossbowController>().armorPene = GameManager.InfoTalent[2][GameManager.levelTalent[2]];
    }
    public void get_hit(int damage) {
            float dodgeRandom = UnityEngine.Random.Range(0f, 100f);
        // The roll is a float in 0 to 100, so DodgeCastle works as a dodge chance in percent. A
        // dodged hit still refreshes the stars.
        if (dodgeRandom >= GameManager.DodgeCastle) {
            currentHealthHouse -= damage;
            // The clip x moves left by the damage as a fraction of max health, so 0 is a full bar
            // and -1 is empty. BuffHP sets the same scale directly.
            clipHealthHouse.ClipRect = new Rect(clipHealthHouse.ClipRect.x - damage / healthMaxHouse, 0, 1, 1);
        }
        SetStar();
        // isExplode makes Lose fire only once, and disabling the collider stops further hits.
        if (currentHealthHouse <= 0 && !isExplode)
        {
            isExplode = true;
            GetComponent<Collider2D>().enabled= false;
            _UIGamePlay.Lose();
        }
    }
    public int checkStar() {
        // For example, with a max of 1000, 900 or more gives 3 stars, 400 to 899 gives 2, and
        // anything above 0 gives 1.
        if (currentHealthHouse >= healthMaxHouse * 9 / 10) star = 3;
        else if (currentHealthHouse >= healthMaxHouse * 4 / 10) star = 2;
        else if (currentHealthHouse > 0) star = 1;
        else star = 0;
        return star;
    }
    private void SetStar()
    {
        int star = checkStar();
        for (int i = 0; i < spriteStars.Length; i++)
        {
            if (i < star) spriteStars[i].SetSprite("starwin");
            else spriteStars[i].SetSprite("starlose");
        }
    }
    public void BuffHP(float HP) {
        currentHealthHouse += HP;
        if (currentHealthHouse < healthMaxHouse) clipHealthHouse.ClipRect = new Rect(-1f + currentHealthHouse / healthMaxHouse, 0, 1, 1);
        else
        {
            // At or above the max, health is capped and the bar is reset to full.
            currentHealthHouse = healthMaxHouse;
            clipHealthHouse.ClipRect = new Rect(0f, 0, 1, 1);
        }
    }
    public void BuffHPCastle() {
        skillbasic = ReadDataController.ds.GetSkillBasicAtLevel((int)GameManager.levelSkilHero[8].x);
        // addHp is a fraction of max health, truncated to an int. That same amount is both shown
        // and healed.
        int HP_addToHouse = (int)( healthMaxHouse * skillbasic.addHp);
        // The floating text spawns near the third star sprite, so spriteStars needs at least three
        // entries.
        GameObject clientTextmeshAdd = Instantiate(textMeshHPAdd, spriteStars[2].transform.position + new Vector3(0.3f, -0.5f, 0), Quaternion.identity);
        clientTextmeshAdd.GetComponent<TextMeshController>().numberTextMesh = HP_addToHouse;
        BuffHP(HP_addToHouse);
    }
}
