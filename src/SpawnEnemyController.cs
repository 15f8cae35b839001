/*
 * Spawns one stage's enemies on a timer and reports the win once enough of them have died. Start
 * reads a wave list from ReadDataController.ds, picking one of three lists by stage number and
 * GameManager.isDragon, and shows the count on a text mesh. StartSpawnEnemy runs the matching
 * coroutine, which waits out each entry's time and passes its actor name to InstanceEnemy.
 * InstanceEnemy maps the name to a numbered prefab. InstanceChild loads that prefab, hands it its
 * wave entry and subscribes OnDeath to its EnemyKilled event. OnDeath counts deaths against the
 * wave size and calls _UIGamePlay.WinStage once.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class SpawnEnemyController : MonoBehaviour {
    /// <summary>
    /// Copy of GameManager.stage taken in Start. Below 120 it selects the first or third list by
    /// isDragon, and 120 and above selects the second. Start, StartSpawnEnemy and InstanceChild all
    /// repeat this test, so they must stay in step or an id would index the wrong list.
    /// </summary>
    int crrStage;
    public UIGamePlayController _UIGamePlay;
    public tk2dTextMesh textMeshInstance;
    /// <summary>
    /// Deaths reported through OnDeath, including sheep added by ShowSheep; it is compared against
    /// sumStage.
    /// </summary>
    int countDie = 0;
    /// <summary>
    /// Latches after WinStage is called so the win branch in OnDeath runs at most once.
    /// </summary>
    bool checkWin = false;
    // data tung stage
    List <level1 > DataInstance = new List<level1>();
    List<level2> DataInstance2 = new List<level2>();
    List<level3> DataInstance3 = new List<level3>();
    /// <summary>
    /// Enemies still to be spawned: set to the list size in Start, lowered by one in each
    /// InstanceChild and shown on textMeshInstance.
    /// </summary>
    int sumEnemyInstance;
    /// <summary>
    /// Wave size fixed in Start. Unlike sumEnemyInstance it is never decremented, so OnDeath can
    /// compare deaths with it.
    /// </summary>
    int sumStage;
    void Start()
    {
        crrStage = GameManager.stage;
        if (crrStage < 120)
        {
            if (!GameManager.isDragon)
            {
                // The wave number passed is the stage plus one, so stage 0 reads wave 1.
                DataInstance = ReadDataController.ds.GetWave(crrStage+1).ToList();
                sumEnemyInstance = DataInstance.Count;
            }
            else
            {
                // Dragon mode reads wave 2 of the third list, whatever the stage.
                DataInstance3 = ReadDataController.ds.GetWave3(2).ToList();
                sumEnemyInstance = DataInstance3.Count;
            }
        }
        else
        {
            DataInstance2= ReadDataController.ds.GetWave2().ToList();
            sumEnemyInstance = DataInstance2.Count;
        }
        sumStage = sumEnemyInstance;
        SetTextInstance();
    }
    /// <summary>
    /// Relies on Start having filled the list. Only one of the three coroutines is started, chosen
    /// by the same stage test.
    /// </summary>
    public void StartSpawnEnemy()
    {
        if (crrStage < 120)
        {
            if (!GameManager.isDragon)
            {
                StartCoroutine(SpawnEnemy());
            }
            else
            {
                StartCoroutine(SpawnEnemy3());
            }
        }
        else
        {
            StartCoroutine(SpawnEnemy2());
        }
    }
    void SetTextInstance()
    {
        textMeshInstance.text = sumEnemyInstance.ToString();
        textMeshInstance.Commit();
    }
    /// <summary>
    /// List times are measured from the start of the wave, so each wait is the gap to the previous
    /// entry: times 2, 5, 5 give waits of 2, 3 and 0 seconds. The loop index is passed on as the
    /// entry's id.
    /// </summary>
    IEnumerator SpawnEnemy()
    {
        int sumTime = 0;
       
            for (int i = 0; i < DataInstance.Count; i++)
            {
                yield return new WaitForSeconds(DataInstance[i].time - sumTime);
                sumTime = DataInstance[i].time;
                InstanceEnemy(DataInstance[i].actortype, DataInstance[i].line,i);
            }
    }
    /// <summary>
    /// Same timing as SpawnEnemy, over the list used from stage 120 on.
    /// </summary>
    IEnumerator SpawnEnemy2()
    {
        int sumTime = 0;
        for (int i = 0; i < DataInstance2.Count; i++)
        {

            yield return new WaitForSeconds(DataInstance2[i].time - sumTime);
            sumTime = DataInstance2[i].time;
            InstanceEnemy(DataInstance2[i].actortype, DataInstance2[i].line, i);
        }
    }
    /// <summary>
    /// Same timing as SpawnEnemy, over the dragon-mode list.
    /// </summary>
    IEnumerator SpawnEnemy3()
    {
        int sumTime = 0;
        for (int i = 0; i < DataInstance3.Count; i++)
        {

            yield return new WaitForSeconds(DataInstance3[i].time - sumTime);
            sumTime = DataInstance3[i].time;
            InstanceEnemy(DataInstance3[i].actortype, DataInstance3[i].line, i);
        }
    }

    /// <summary>
    /// Maps an actor name to a prefab number under Resources/Enemy. Several numbered variants of a
    /// name share one prefab, and any name not listed falls to prefab 24. Only the prefab is chosen
    /// here; the enemy's data still comes from the list entry at id.
    /// </summary>
    void InstanceEnemy(string nameEnemy, int line, int id)
    {

        if (nameEnemy == "gebulinzhan1" || nameEnemy == "gebulinzhan2")
        {
            InstanceChild(0, line, id);
        }
        else if (nameEnemy == "gebulinwu1" || nameEnemy == "gebulinwu2")
        {
            InstanceChild(1, line, id);
        }
        else if (nameEnemy == "gebulinzhan3" || nameEnemy == "gebulinzhan4")
        {
            InstanceChild(2, line, id);
        }
        else if (nameEnemy == "gebulinwu3" || nameEnemy == "gebulinwu4")
        {
            InstanceChild(3, line, id);
        }

        else if (nameEnemy == "shourenzhan1" || nameEnemy == "shourenzhan2")
        {
            InstanceChild(4, line, id);
        }
        else if (nameEnemy == "shourenzhan3" || nameEnemy == "shourenzhan4")
        {
            InstanceChild(5, line, id);
        }
        else if (nameEnemy == "shourenfu1" || nameEnemy == "shourenfu2")
        {
            InstanceChild(6, line, id);
        }
        else if (nameEnemy == "shourenkuang1" || nameEnemy == "shourenkuang2" || nameEnemy == "shourenkuang3" || nameEnemy == "shourenkuang4")
        {
            InstanceChild(7, line, id);
        }
        else if (nameEnemy == "shourenwu1" || nameEnemy == "shourenwu2" || nameEnemy == "shourenwu3" || nameEnemy == "shourenwu4")
        {
            InstanceChild(8, line, id);
        }

        else if (nameEnemy == "jumosen1" || nameEnemy == "jumosen2")
        {
            InstanceChild(9, line, id);
        }
        else if (nameEnemy == "jumobing1" || nameEnemy == "jumobing2")
        {
            InstanceChild(10, line, id);
        }
        else if (nameEnemy == "jumobing3" || nameEnemy == "jumobing4")
        {
            InstanceChild(11, line, id);
        }
        else if (nameEnemy == "jumosen3" || nameEnemy == "jumosen4")
        {
            InstanceChild(12, line, id);
        }
        else if (nameEnemy == "jumofu1" || nameEnemy == "jumofu2" || nameEnemy == "jumofu3" || nameEnemy == "jumofu4")
        {
            InstanceChild(13, line, id);
        }
        else if (nameEnemy == "jumohei1" || nameEnemy == "jumohei2")
        {
            InstanceChild(14, line, id);
        }
        else if (nameEnemy == "jumohei3" || nameEnemy == "jumohei4")
        {
            InstanceChild(15, line, id);
        }
        else if (nameEnemy == "tongku1" || nameEnemy == "tongku2" || nameEnemy == "tongku3" || nameEnemy == "tongku4")
        {
            InstanceChild(16, line, id);
        }
        else if (nameEnemy == "chongzi1" || nameEnemy == "chongzi2" || nameEnemy == "chongzi3" || nameEnemy == "chongzi4")
        {
            InstanceChild(17, line, id);
        }
        else if (nameEnemy == "xiezi1" || nameEnemy == "xiezi2" || nameEnemy == "xiezi3" || nameEnemy == "xiezi4")
        {
            InstanceChild(18, line, id);
        }
        else if (nameEnemy == "nvwwu1" || nameEnemy == "nvwwu2" || nameEnemy == "nvwwu3" || nameEnemy == "nvwwu4")
        {
            InstanceChild(19, line, id);
        }
        else if (nameEnemy == "shanding1" || nameEnemy == "shanding2" || nameEnemy == "shanding3" || nameEnemy == "shanding4")
        {
            InstanceChild(20, line, id);
        }
        else if (nameEnemy == "jiaoying1" || nameEnemy == "jiaoying2" || nameEnemy == "jiaoying3" || nameEnemy == "jiaoying4")
        {
            InstanceChild(21, line, id);
        }
        else if (nameEnemy == "jinglingnv1" || nameEnemy == "jinglingnv2" || nameEnemy == "jinglingnv3" || nameEnemy == "jinglingnv4")
        {
            InstanceChild(22, line, id);
        }
        else if (nameEnemy == "jinglingnan1" || nameEnemy == "jinglingnan2" || nameEnemy == "jinglingnan3" || nameEnemy == "jinglingnan4")
        {
            InstanceChild(23, line, id);
        }
        else if (nameEnemy == "gebulinboom1")
            InstanceChild(25, line, id);
        else if (nameEnemy == "gebulinboom2")
            InstanceChild(26, line, id);
        else if (nameEnemy == "lvlong")
            InstanceChild(27, line, id);
        else if (nameEnemy == "huanglong")
            InstanceChild(28, line, id);
        else
            InstanceChild(24, line, id);

    }
    /// <summary>
    /// Loads Resources/Enemy/&lt;_type&gt; and places it at x 7, with y rising 0.3 per lane from
    /// -1.8: lane 2 gives y -1.2. _id must be a valid index into the list chosen by the stage test
    /// below.
    /// </summary>
    void InstanceChild(int _type, int _line, int _id)
    {
        GameObject enemy = Instantiate(Resources.Load("Enemy/" + _type), new Vector3(7 , -1.8f + _line* 0.3f , 0), Quaternion.identity) as GameObject;
        // Subscribed before the data is set, so this enemy's death is counted by OnDeath.
        enemy.gameObject.GetComponent<Spine.EnemyController>().EnemyKilled += OnDeath;
        if (crrStage < 120)
        {
            if (!GameManager.isDragon)
            {
                enemy.gameObject.GetComponent<Spine.EnemyController>().SetDataEnemy(DataInstance[_id]);

            }
            else
            {
                enemy.gameObject.GetComponent<Spine.EnemyController>().SetDataEnemy3(DataInstance3[_id]);
            }
        }
        else
        {
            enemy.gameObject.GetComponent<Spine.EnemyController>().SetDataEnemy2(DataInstance2[_id]);
        }
        GameManager.AllEnemy.Add(enemy);

        // Only counts down the remaining-to-spawn display; the win check uses sumStage and
        // countDie instead.
        sumEnemyInstance--;
        SetTextInstance();
    }
    /// <summary>
    /// Handler for EnemyKilled from spawned enemies and sheep. With a 12-entry wave the win fires
    /// on the twelfth call.
    /// </summary>
    public void OnDeath(object sender, System.EventArgs e)
    {
        countDie++;
        if (!checkWin && countDie == sumStage)
        {
            checkWin = true;
            _UIGamePlay.WinStage();
        }
        // Runs on every death, before and after the win.
        GameManager.progressMission[2]++;
    }
    /// <summary>
    /// Creates a sheep at the enemy's position that keeps the enemy as _parent and takes over its
    /// max and current HP. SetClipHP is called only after the HP fields are set. The sheep is not
    /// taken from the wave list and sumEnemyInstance is left unchanged, but its death still goes to
    /// OnDeath.
    /// </summary>
    public void ShowSheep(GameObject enemy, float _maxHP, float curHpEnemy)
    {
        GameObject sheep = Instantiate(Resources.Load("Enemy/sheep"), enemy.transform.position, Quaternion.identity) as GameObject;
        sheep.GetComponent<Spine.EnemyController>()._parent = enemy;
        sheep.GetComponent<Spine.EnemyController>()._maxHP = _maxHP;
        sheep.GetComponent<Spine.EnemyController>().curHpEnemy = curHpEnemy;
        sheep.GetComponent<Spine.EnemyController>().SetClipHP();
        sheep.gameObject.GetComponent<Spine.EnemyController>().EnemyKilled += OnDeath;
        GameManager.AllEnemy.Add(sheep);

    }
}
