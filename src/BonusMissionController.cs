/*
 * Shows one bonus-mission row and pays out its reward. On enable, and again after each claim,
 * SetBonusCoinAndProgress loads the target and payout for the next reward level of this mission
 * from ReadDataController. SetTextAndSprite then draws the progress text and enables the claim
 * button. The shared state lives in GameManager: receive counts claims per mission,
 * progressMission counts progress, and the coin and diamond totals receive the payout. Claims stop
 * after 120, and the row then shows "Max".
 */
using UnityEngine;
using DG.Tweening;

public class BonusMissionController : MonoBehaviour
{
    /// <summary>
    /// Index into GameManager.receive and progressMission; 0 to 2 pay coins, 3 pays diamonds.
    /// </summary>
    public int typeOfMission;

    public tk2dTextMesh texhMeshCoin;
    public tk2dTextMesh texhMeshnameMission;
    public tk2dTextMesh textMeshProgress;
    public tk2dTextMesh textMeshReceive;

    public GameObject buttonReceive;

    public SystemMissionController _systemMission;

    /// <summary>
    /// Progress needed for the current reward level.
    /// </summary>
    private int allNumber;
    /// <summary>
    /// Payout for the current level; it also holds the diamond amount when typeOfMission is 3.
    /// </summary>
    private int Bonuscoin;
    
    private RewardData _rewardData;

    private void OnEnable()
    {
        // Must run before SetTextAndSprite, which reads allNumber and Bonuscoin.
        SetBonusCoinAndProgress();
        SetTextAndSprite();
    }

    void OnclickReceive()
    {
        AudioController.Instance.SoundButtonAll();

        if(typeOfMission < 3)
        {
            GameManager.totalCoin += Bonuscoin;
            _systemMission.InstanceReward(0, Bonuscoin);
        }  
        else
        {
            GameManager.totalDiamond += Bonuscoin;
            _systemMission.InstanceReward(1, Bonuscoin);
        }
            

        // Moves this mission to its next reward level, so the recompute below loads a new target
        // and payout.
        GameManager.receive[typeOfMission] += 1;

        SetBonusCoinAndProgress();
        SetTextAndSprite();
        _systemMission.SetPointRed();
    }

    void SetTextAndSprite()
    {
        // The button is clickable only while fewer than 120 claims are made and progress has
        // reached the target.
        if(GameManager.receive[typeOfMission] < 120)
        {
            if(GameManager.progressMission[typeOfMission] >= allNumber)
            {
                buttonReceive.GetComponent<tk2dSprite>().SetSprite("summonbut");
                buttonReceive.GetComponent<Collider>().enabled = true;
            }
            else
            {
                buttonReceive.GetComponent<tk2dSprite>().SetSprite("yilingbut");
                buttonReceive.GetComponent<Collider>().enabled = false;
            }

            textMeshReceive.text = "Receive";
            texhMeshCoin.text = "X " + Bonuscoin;
            texhMeshCoin.Commit();
            textMeshProgress.text = "Progress : " + GameManager.progressMission[typeOfMission] + " / " + allNumber ;
        }
        else
        {
            textMeshReceive.text = "Max";
            // With claims capped, both sides show the level-120 target, so the bar reads as full.
            textMeshProgress.text = "Progress : " + allNumber + " / " + allNumber;
            buttonReceive.GetComponent<tk2dSprite>().SetSprite("yilingbut");
            buttonReceive.GetComponent<Collider>().enabled = false;
        }
        SettextName();
    }

    void SetBonusCoinAndProgress()
    {
        if (GameManager.receive[typeOfMission] < 120)
        {
            // Level is claims plus one. For example, receive of 4 loads level 5's target and
            // payout.
            _rewardData = ReadDataController.ds.GetRewardAtLevel(GameManager.receive[typeOfMission] + 1);
        }
        else
        {
            _rewardData = ReadDataController.ds.GetRewardAtLevel(120);
        }

        // A typeOfMission outside 0 to 3 matches no case and keeps the previous values.
        switch (typeOfMission)
        {
            case 0:
                allNumber = _rewardData.tongguan;
                Bonuscoin = _rewardData.tongguanjl;
                break;
            case 1:
                allNumber = _rewardData.starNum;
                Bonuscoin = _rewardData.starNumjl;
                break;
            case 2:
                allNumber = _rewardData.killOrc;
                Bonuscoin = _rewardData.killOrcjl;
                break;
            case 3:
                allNumber = _rewardData.skillnum;
                Bonuscoin = _rewardData.skillnumjl;
                break;
        }
    }
    void SettextName()
    {
        switch (typeOfMission)
        {
            case 0:
                texhMeshnameMission.text = "Passed " + allNumber + " stage";
                break;
            case 1:
                texhMeshnameMission.text = "Got " + allNumber + " stars";
                break;
            case 2:
                texhMeshnameMission.text = "Killed " + allNumber + " monsters";
                break;
            case 3:
                texhMeshnameMission.text = "Use skill " + allNumber + " times";
                break;
        }

        texhMeshnameMission.Commit();
    }
}
