using System.Collections.Generic;
using UnityEngine;

public class SoulHeroDrop : MonoBehaviour
{
    public int typeItemDrop;
    public tk2dSprite spriteItem;
    public tk2dTextMesh textMeshNumber;

    List<int> listTam = new List<int>();

    void Start()
    {
        if (typeItemDrop == 0)
        {
            listTam.Clear();
            for (int i = 0; i < GameManager.levelHero.Length; i++)
            {
                if (GameManager.levelHero[i] > 0)
                    listTam.Add(i);
            }
            SetData();
            textMeshNumber.text = "x1";
        }
    }

    void SetData()
    {
        int randomHero = Random.Range(0, listTam.Count);
        GameManager.SoulDrop[listTam[randomHero]]++;
        GameManager.soulStone[listTam[randomHero]]++;
        spriteItem.SetSprite(GameManager.nameIconHr[listTam[randomHero]]);
    }

    public void SetShow(int type, int number)
    {
        spriteItem.SetSprite(GameManager.nameIconHr[type]);
        textMeshNumber.text = "x" + number;
    }
}
