/*
 * Shows a dropped hero-soul item: for drop type 0, on start it picks a random unlocked hero, adds
 * one soul to that hero's counters and shows its icon with "x1"; SetShow shows a given icon and
 * count instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoulHeroDrop : MonoBehaviour
{
    public int typeItemDrop;
    public tk2dSprite spriteItem;
    public tk2dTextMesh textMeshNumber;

    List<int> listHeroUnlocked = new List<int>();

    void Start()
    {
        if (typeItemDrop == 0)
        {
            listHeroUnlocked.Clear();
            for (int i = 0; i < GameManager.levelHero.Length; i++)
            {
                // A hero counts as unlocked when its level is above zero, and the list stores hero
                // indices.
                if (GameManager.levelHero[i] > 0)
                    listHeroUnlocked.Add(i);
            }
            SetData();
            textMeshNumber.text = "x1";
        }
    }

    void SetData()
    {
        // The integer Range excludes its max, so the pick is always a valid list index.
        int randomHero = Random.Range(0, listHeroUnlocked.Count);
        GameManager.SoulDrop[listHeroUnlocked[randomHero]]++;
        GameManager.soulStone[listHeroUnlocked[randomHero]]++;
        spriteItem.SetSprite(GameManager.nameIconHr[listHeroUnlocked[randomHero]]);
    }

    public void SetShow(int type, int number)
    {
        spriteItem.SetSprite(GameManager.nameIconHr[type]);
        textMeshNumber.text = "x" + number;
    }
}
