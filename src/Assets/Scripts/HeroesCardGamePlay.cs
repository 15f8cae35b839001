/*
 * Runs one hero card slot in gameplay: Start finds the hero for this slot, sets a talent-shortened
 * cooldown, sets icon, frame and level, and asks the UI controller to spawn the hero, or hides the
 * frame if the slot is empty. A click disables the collider and shows the mask for the cooldown,
 * while CountTime ticks down the number and mask clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroesCardGamePlay : MonoBehaviour
{
    public int typeOfCard;
    public float timeCooldown;
    public GameObject Layermask;
    public GameObject Full;
    public tk2dSprite spriteFrame;
    public tk2dSprite spriteHero;
    public tk2dTextMesh textMeshLevel;
    public tk2dTextMesh textmeshNumber;
    public BoxCollider collider;
    public UIGamePlayController UIGamePlay;

    string[] nameFrame = { "Herosbg1", "Herosbg2", "Herosbg3", "Herosbg4", "Herosbg5" };
    string[] nameIconHr = { "AlleriaHead", "ZeusHead", "RexxarHead", "MiranaNightshadeHead", "YurneroHead", "PandaHead", "MissFortuneHead", "CrystalMaidenHead", "PuristThunderwrathHead", "DemonHunterHead", "TraxexHead" };
    float[] timeCoolDownallHeroes = { 18, 22, 15, 25, 22, 16, 26, 25, 25, 15, 22 };

    private int countStart;
    private float count;
    void Start()
    {
        if (GameManager.allHeroBattle[typeOfCard] != -1)
        {
            timeCooldown = timeCoolDownallHeroes[GameManager.allHeroBattle[typeOfCard]];
            // Talent 13 takes a percentage off, then truncates: 22 seconds at 10 gives 22 - 2.2 =
            // 19.8, stored as 19.
            timeCooldown = (int)(timeCooldown - (timeCooldown * GameManager.InfoTalent[13][GameManager.levelTalent[13]] / 100));
            GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
            spriteHero.SetSprite(nameIconHr[GameManager.allHeroBattle[typeOfCard]]);
            // Star levels start at 1, so subtracting 1 maps them onto the five frames.
            spriteFrame.SetSprite(nameFrame[GameManager.levelStarHero[GameManager.allHeroBattle[typeOfCard]] - 1]);
            textMeshLevel.text = GameManager.levelHero[GameManager.allHeroBattle[typeOfCard]].ToString();
            textMeshLevel.Commit();
            UIGamePlay.InstanceHeroes(GameManager.allHeroBattle[typeOfCard], typeOfCard);
        }
        else
        {
            spriteFrame.gameObject.SetActive(false);
        }
    }

    public void OnclickCard()
    {
        CancelInvoke("CountTime");
        // Starting one above the cooldown makes the first number shown cooldown plus one.
        count = timeCooldown + 1;
        CountTime();
        StartCoroutine(CooldownBox());
        GameManager.progressMission[3]++;
    }
    IEnumerator CooldownBox()
    {
        collider.enabled = false;
        Layermask.SetActive(true);
        Full.SetActive(false);
        yield return new WaitForSeconds(timeCooldown);
        Full.SetActive(true);
        Layermask.SetActive(false);
        collider.enabled = true;
    }
    void CountTime()
    {
        textmeshNumber.text = ((int)count).ToString();
        textmeshNumber.Commit();
        // Each tick removes one hundredth of the cooldown and waits that long, so count falls
        // about one per second.
        count -= timeCooldown / 100;
        Layermask.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, -1 + count / timeCooldown, 1, 1);
        // Ticking stops once count reaches 1 or below.
        if (count > 1)
        {
            Invoke("CountTime", timeCooldown / 100);
        }
        else
        {
            CancelInvoke("CountTime");
        }
    }
}
