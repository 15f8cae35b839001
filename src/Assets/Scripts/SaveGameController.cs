/*
 * Writes the player's whole progress from GameManager and DataController into PlayerPrefs and
 * reads it back. SaveAllGame stores ints under their own keys, int arrays as comma text, the
 * per-hero Vector4 skill levels flattened to floats, and the three bag lists as one JSON document.
 * It then sets the "saved" flag and flushes. LoadAllGame changes nothing until that flag exists;
 * after that it restores each value, merging arrays into the game's current ones so their lengths
 * stay fixed. Both methods must use the same keys, or that value is lost on load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SaveGameController
{
    //--Keys: ints by their name, int arrays as "1,0,0", the bags as JSON
    public static void SaveAllGame()
    {
        PlayerPrefs.SetInt("Tutorial", GameManager.Tutorial);
        PlayerPrefs.SetInt("countStart", GameManager.countStart);
        PlayerPrefs.SetInt("key_sound", GameManager.key_sound);
        PlayerPrefs.SetInt("key_stage", GameManager.key_stage);
        PlayerPrefs.SetInt("key_stageDragon", GameManager.key_stageDragon);
        PlayerPrefs.SetInt("totalCoin", GameManager.totalCoin);
        PlayerPrefs.SetInt("totalDiamond", GameManager.totalDiamond);
        PlayerPrefs.SetInt("totalStars", GameManager.totalStars);
        PlayerPrefs.SetInt("levelCastle", GameManager.levelCastle);
        PlayerPrefs.SetInt("countListItem", GameManager.countListItem);
        PlayerPrefs.SetInt("_saveDay", GameManager._saveDay);
        PlayerPrefs.SetInt("countGolbin", GameManager.countGolbin);
        // The key "countDragon" differs from the field name countResetDragon; LoadAllGame reads
        // the same key.
        PlayerPrefs.SetInt("countDragon", GameManager.countResetDragon);
        PlayerPrefs.SetInt("rate", GameManager.rate);

        // For example, levelHero {1, 0, 3} is stored as "1,0,3".
        PlayerPrefs.SetString("levelHero", IntArrayToString(GameManager.levelHero));
        PlayerPrefs.SetString("levelStarHero", IntArrayToString(GameManager.levelStarHero));
        PlayerPrefs.SetString("levelTalent", IntArrayToString(GameManager.levelTalent));
        PlayerPrefs.SetString("levelTotem", IntArrayToString(GameManager.levelTotem));
        PlayerPrefs.SetString("soulStone", IntArrayToString(GameManager.soulStone));
        PlayerPrefs.SetString("allHeroBattle", IntArrayToString(GameManager.allHeroBattle));
        PlayerPrefs.SetString("receive", IntArrayToString(GameManager.receive));
        PlayerPrefs.SetString("progressMission", IntArrayToString(GameManager.progressMission));
        PlayerPrefs.SetString("BonusSignIn", IntArrayToString(GameManager.BonusSignIn));
        PlayerPrefs.SetString("MonthCardBonus", IntArrayToString(GameManager.MonthCardBonus));
        PlayerPrefs.SetString("countDayMonthCard", IntArrayToString(GameManager.countDayMonthCard));
        PlayerPrefs.SetString("key_Pack", IntArrayToString(GameManager.key_Pack));
        PlayerPrefs.SetString("key_star", IntArrayToString(GameManager.key_star));

        //--x,y,z,w of each hero one after another
        float[] skills = new float[GameManager.levelSkilHero.Length * 4];
        // Hero i's x, y, z, w go to indices 4i to 4i+3, so hero 2 fills indices 8 to 11.
        for (int i = 0; i < GameManager.levelSkilHero.Length; i++)
        {
            skills[i * 4] = GameManager.levelSkilHero[i].x;
            skills[i * 4 + 1] = GameManager.levelSkilHero[i].y;
            skills[i * 4 + 2] = GameManager.levelSkilHero[i].z;
            skills[i * 4 + 3] = GameManager.levelSkilHero[i].w;
        }
        PlayerPrefs.SetString("levelSkilHero", FloatArrayToString(skills));

        // JsonUtility serializes objects, not bare lists or arrays, so the three lists are wrapped
        // in one BagSaveData.
        BagSaveData bags = new BagSaveData();
        bags.heroesBag = DataController.HeroesBag.ToArray();
        bags.ItemBags = DataController.ItemBags.ToArray();
        bags.Items = DataController.Items.ToArray();
        PlayerPrefs.SetString("bags", JsonUtility.ToJson(bags));

        // This is the flag LoadAllGame checks before reading anything.
        PlayerPrefs.SetInt("saved", 1);
        // Flushes to storage now rather than waiting for the app to quit.
        PlayerPrefs.Save();
    }

    public static void LoadAllGame()
    {
        if (!PlayerPrefs.HasKey("saved"))
        {
            // On a fresh install the game's current values stay as they are.
            return;
        }
        // GetInt returns 0 for a key that is absent.
        GameManager.Tutorial = PlayerPrefs.GetInt("Tutorial");
        GameManager.countStart = PlayerPrefs.GetInt("countStart");
        GameManager.key_sound = PlayerPrefs.GetInt("key_sound");
        GameManager.key_stage = PlayerPrefs.GetInt("key_stage");
        GameManager.key_stageDragon = PlayerPrefs.GetInt("key_stageDragon");
        GameManager.totalCoin = PlayerPrefs.GetInt("totalCoin");
        GameManager.totalDiamond = PlayerPrefs.GetInt("totalDiamond");
        GameManager.totalStars = PlayerPrefs.GetInt("totalStars");
        GameManager.levelCastle = PlayerPrefs.GetInt("levelCastle");
        GameManager.countListItem = PlayerPrefs.GetInt("countListItem");
        GameManager._saveDay = PlayerPrefs.GetInt("_saveDay");
        GameManager.countGolbin = PlayerPrefs.GetInt("countGolbin");
        GameManager.countResetDragon = PlayerPrefs.GetInt("countDragon");
        GameManager.rate = PlayerPrefs.GetInt("rate");

        // The current array is passed as the defaults: if "2,5" is saved and the array has 11
        // slots, the first two are replaced and the other nine keep their values.
        GameManager.levelHero = StringToIntArray(PlayerPrefs.GetString("levelHero"), GameManager.levelHero);
        GameManager.levelStarHero = StringToIntArray(PlayerPrefs.GetString("levelStarHero"), GameManager.levelStarHero);
        GameManager.levelTalent = StringToIntArray(PlayerPrefs.GetString("levelTalent"), GameManager.levelTalent);
        GameManager.levelTotem = StringToIntArray(PlayerPrefs.GetString("levelTotem"), GameManager.levelTotem);
        GameManager.soulStone = StringToIntArray(PlayerPrefs.GetString("soulStone"), GameManager.soulStone);
        GameManager.allHeroBattle = StringToIntArray(PlayerPrefs.GetString("allHeroBattle"), GameManager.allHeroBattle);
        GameManager.receive = StringToIntArray(PlayerPrefs.GetString("receive"), GameManager.receive);
        GameManager.progressMission = StringToIntArray(PlayerPrefs.GetString("progressMission"), GameManager.progressMission);
        GameManager.BonusSignIn = StringToIntArray(PlayerPrefs.GetString("BonusSignIn"), GameManager.BonusSignIn);
        GameManager.MonthCardBonus = StringToIntArray(PlayerPrefs.GetString("MonthCardBonus"), GameManager.MonthCardBonus);
        GameManager.countDayMonthCard = StringToIntArray(PlayerPrefs.GetString("countDayMonthCard"), GameManager.countDayMonthCard);
        GameManager.key_Pack = StringToIntArray(PlayerPrefs.GetString("key_Pack"), GameManager.key_Pack);
        GameManager.key_star = StringToIntArray(PlayerPrefs.GetString("key_star"), GameManager.key_star);

        float[] skills = StringToFloatArray(PlayerPrefs.GetString("levelSkilHero"));
        for (int i = 0; i < GameManager.levelSkilHero.Length; i++)
        {
            // Only complete groups of four are applied: with 10 saved floats, heroes 0 and 1 are
            // restored, and hero 2, which needs index 11, keeps its current value.
            if (i * 4 + 3 < skills.Length)
            {
                GameManager.levelSkilHero[i] = new Vector4(skills[i * 4], skills[i * 4 + 1], skills[i * 4 + 2], skills[i * 4 + 3]);
            }
        }

        string json = PlayerPrefs.GetString("bags");
        if (!string.IsNullOrEmpty(json))
        {
            BagSaveData bags = JsonUtility.FromJson<BagSaveData>(json);
            // A null array leaves that list as it is; otherwise the list is replaced by a new
            // instance, so code holding the old list won't see the loaded items.
            if (bags.heroesBag != null)
            {
                DataController.HeroesBag = new List<HeroesBag>(bags.heroesBag);
            }
            if (bags.ItemBags != null)
            {
                DataController.ItemBags = new List<ItemController>(bags.ItemBags);
            }
            if (bags.Items != null)
            {
                DataController.Items = new List<ItemController>(bags.Items);
            }
        }
    }

    static string IntArrayToString(int[] values)
    {
        string[] texts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            texts[i] = values[i].ToString();
        }
        return string.Join(",", texts);
    }

    //--Keeps the length of the array the game uses; a missing value keeps its default
    static int[] StringToIntArray(string text, int[] defaults)
    {
        // Cloning leaves the passed array untouched; saved values past its length are dropped, and
        // entries that fail to parse keep the default.
        int[] values = (int[])defaults.Clone();
        if (string.IsNullOrEmpty(text))
        {
            return values;
        }
        string[] texts = text.Split(',');
        for (int i = 0; i < texts.Length && i < values.Length; i++)
        {
            int value;
            if (int.TryParse(texts[i], out value))
            {
                values[i] = value;
            }
        }
        return values;
    }

    static string FloatArrayToString(float[] values)
    {
        string[] texts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            // InvariantCulture always writes "." as the decimal point; a culture with a decimal
            // comma would clash with the comma separator.
            texts[i] = values[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        return string.Join(",", texts);
    }

    static float[] StringToFloatArray(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            // With nothing saved, LoadAllGame's length check leaves every hero's skill levels
            // unchanged.
            return new float[0];
        }
        string[] texts = text.Split(',');
        float[] values = new float[texts.Length];
        for (int i = 0; i < texts.Length; i++)
        {
            // TryParse sets the value to 0 when an entry fails to parse.
            float.TryParse(texts[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out values[i]);
        }
        return values;
    }
}

/// <summary>
/// The field names become the JSON keys, so renaming a field loses that part of earlier saves on
/// load.
/// </summary>
[Serializable]
public class BagSaveData
{
    public HeroesBag[] heroesBag;
    public ItemController[] ItemBags, Items;
}
