/*
 * Shows one battle slot's hero: idBattle picks a hero id from GameManager.allHeroBattle, and that
 * id selects the portrait, star frame and level text.
 */
using UnityEngine;

public class HeroesSelectedController : MonoBehaviour
{
    public int idBattle;
    public tk2dSprite spriteFrame;
    public tk2dSprite spriteHero;
    public tk2dTextMesh textMeshlevel;
    string[] nameFrame = new string[5] {"Herosbg1", "Herosbg2", "Herosbg3", "Herosbg4", "Herosbg5"};
    string[] nameIconHr = new string[11] { "AlleriaHead","ZeusHead","RexxarHead",
        "MiranaNightshadeHead","YurneroHead","PandaHead",
        "MissFortuneHead","CrystalMaidenHead","PuristThunderwrathHead",
        "DemonHunterHead","TraxexHead"};  
    public void SetHeroesSelected()
    {
        spriteHero.SetSprite(nameIconHr[GameManager.allHeroBattle[idBattle]]);
        // Star levels 1 to 5 map to frame indices 0 to 4, so 3 stars gives index 2, "Herosbg3".
        spriteFrame.SetSprite(nameFrame[GameManager.levelStarHero[GameManager.allHeroBattle[idBattle]]-1]);
        textMeshlevel.text = GameManager.levelHero[GameManager.allHeroBattle[idBattle]].ToString();
        // Commit applies the new text to the tk2d mesh.
        textMeshlevel.Commit();
    }
}
