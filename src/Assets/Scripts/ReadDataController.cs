using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

//--The game's data tables (Resources/Data/*.csv). Each table is read once, the first time it is asked for.
//--The first row of a file names the fields of its row class; then one row per level (or per enemy for the waves).
public class ReadDataController
{
    public static ReadDataController ds = new ReadDataController();

    List<HeroBasics> heroBasics;
    List<SkillBasics> skillBasics;
    List<EquipmentBase> equipmentBase;
    List<BuyHeroRank> buyHeroRank;
    List<TownGrade> townGrade;
    List<RewardData> rewardData;
    List<BuySkillRank> buySkillRank;
    List<level1> waves;
    List<level2> waves2;
    List<level3> waves3;

    // level 1..100
    public HeroBasics GetHeroBasicsAtLevel(int level)
    {
        if (heroBasics == null)
            heroBasics = ReadTable<HeroBasics>("HeroBasics");
        return heroBasics[level - 1];
    }

    // level 1..50
    public SkillBasics GetSkillBasicAtLevel(int level)
    {
        if (skillBasics == null)
            skillBasics = ReadTable<SkillBasics>("SkillBasics");
        return skillBasics[level - 1];
    }

    // level 1..20
    public EquipmentBase GetEquipmentBaseAtLevel(int level)
    {
        if (equipmentBase == null)
            equipmentBase = ReadTable<EquipmentBase>("EquipmentBase");
        return equipmentBase[level - 1];
    }

    // level 1..100: the price of each hero to reach that level
    public BuyHeroRank GetHeroRankAtLevel(int level)
    {
        if (buyHeroRank == null)
            buyHeroRank = ReadTable<BuyHeroRank>("BuyHeroRank");
        return buyHeroRank[level - 1];
    }

    // level 1..100: the castle; gold is the price to reach that level
    public TownGrade GetTownGradeAtLevel(int level)
    {
        if (townGrade == null)
            townGrade = ReadTable<TownGrade>("TownGrade");
        return townGrade[level - 1];
    }

    // level 1..120: the n-th reward of each mission
    public RewardData GetRewardAtLevel(int level)
    {
        if (rewardData == null)
            rewardData = ReadTable<RewardData>("RewardData");
        return rewardData[level - 1];
    }

    // level 1..50: the price of a skill upgrade from that level
    public BuySkillRank GetSkillAtLevel(int level)
    {
        if (buySkillRank == null)
            buySkillRank = ReadTable<BuySkillRank>("BuySkillRank");
        return buySkillRank[level - 1];
    }

    // stage 1..120 (GameManager.stage + 1): the enemies of that stage in the order they come
    public level1[] GetWave(int stage)
    {
        if (waves == null)
            waves = ReadTable<level1>("level1");
        List<level1> wave = new List<level1>();
        for (int i = 0; i < waves.Count; i++)
        {
            if (waves[i].stage == stage)
                wave.Add(waves[i]);
        }
        return wave.ToArray();
    }

    // the Goblin Mine
    public level2[] GetWave2()
    {
        if (waves2 == null)
            waves2 = ReadTable<level2>("level2");
        return waves2.ToArray();
    }

    // the Dragon Island, stage 1..3
    public level3[] GetWave3(int stage)
    {
        if (waves3 == null)
            waves3 = ReadTable<level3>("level3");
        List<level3> wave = new List<level3>();
        for (int i = 0; i < waves3.Count; i++)
        {
            if (waves3[i].stage == stage)
                wave.Add(waves3[i]);
        }
        return wave.ToArray();
    }

    static List<T> ReadTable<T>(string name) where T : new()
    {
        TextAsset asset = Resources.Load<TextAsset>("Data/" + name);

        string[] lines = asset.text.Split('\n');
        string[] header = lines[0].Trim().Split(',');
        FieldInfo[] fields = new FieldInfo[header.Length];
        for (int c = 0; c < header.Length; c++)
        {
            fields[c] = typeof(T).GetField(header[c].Trim());
        }

        List<T> rows = new List<T>();
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].Trim();
            if (line.Length == 0)
                continue;
            string[] cells = line.Split(',');
            T row = new T();
            for (int c = 0; c < cells.Length; c++)
            {
                FieldInfo field = fields[c];
                string cell = cells[c].Trim();
                if (field.FieldType == typeof(int))
                    field.SetValue(row, int.Parse(cell, CultureInfo.InvariantCulture));
                else if (field.FieldType == typeof(float))
                    field.SetValue(row, float.Parse(cell, CultureInfo.InvariantCulture));
                else
                    field.SetValue(row, cell);
            }
            rows.Add(row);
        }
        return rows;
    }
}

[Serializable]
public class HeroBasics
{
    public int level;
    public int attack;
    public float armorpenetration;
    public float critrate;
}

[Serializable]
public class SkillBasics
{
    public int level;
    public float attack;                 // skill damage: damage + damage * attack
    public float attack2;                // second skill damage, the same way
    public float addHp;                  // part of the castle's max HP healed
    public float friendattack;           // passive multipliers for the hero's stats
    public float friendarmorpenetration;
    public float friendcritrate;
    public float friendattackspeed;      // multiplies the time between attacks
}

[Serializable]
public class EquipmentBase
{
    public int level;
    public int attack;
    public int defense;
    public int addHp;
    public float armorpenetration;
    public float avoid;
    public float critrate;
}

[Serializable]
public class BuyHeroRank
{
    public int level;
    public int Alleria;
    public int Zeus;
    public int Rexxar;
    public int MiranaNightshade;
    public int Yurnero;
    public int Panda;
    public int MissFortune;
    public int CrystalMaiden;
    public int PuristThunderwrath;
    public int DemonHunter;
    public int Traxex;
}

[Serializable]
public class TownGrade
{
    public int level;
    public int attack;
    public int defense;
    public int maxhp;
    public float critrate;
    public int gold;
}

[Serializable]
public class RewardData
{
    public int level;
    public int tongguan;   // stages passed
    public int tongguanjl; // its reward
    public int starNum;
    public int starNumjl;
    public int killOrc;
    public int killOrcjl;
    public int skillnum;
    public int skillnumjl;
}

[Serializable]
public class BuySkillRank
{
    public int level;
    public int skillgold1;
    public int skillgold2;
    public int skillgold3;
}

//--One enemy of a stage's wave
[Serializable]
public class level1
{
    public int stage;
    public int time;           // seconds after the spawning starts
    public string actortype;   // the enemy kind, as SpawnEnemyController spells it
    public int line;           // lane: y = -1.8 + line * 0.3
    public float maxhp;
    public float attackdistance;
    public float movespeed;
    public float attackspeed;
    public int attack;
    public int defense;
    public int isboss;
    public int goldnum;
    public int goldpro;
    public int showgoldnum;
    public int magicpro;
    public int magicnum;
    public int energy;
    public int equipcolor;
    public int equiphud;
}

//--One enemy of the Goblin Mine
[Serializable]
public class level2
{
    public int time;
    public string actortype;
    public int line;
    public float maxhp;
    public float attackdistance;
    public float movespeed;
    public float attackspeed;
    public int attack;
    public int defense;
    public int isboss;
    public int goldnum;
    public int goldpro;
    public int showgoldnum;
    public int magicpro;
    public int magicnum;
    public int energy;
}

//--One enemy of a Dragon Island stage
[Serializable]
public class level3
{
    public int stage;
    public int time;
    public string actortype;
    public int line;
    public float maxhp;
    public float attackdistance;
    public float movespeed;
    public float attackspeed;
    public int attack;
    public int defense;
    public int isboss;
    public int goldnum;
    public int goldpro;
    public int showgoldnum;
    public int magicpro;
    public int magicnum;
    public int energy;
    public int equipcolor;
    public int equiphud;
}
