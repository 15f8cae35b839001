/*
 * Registers two builders under resource paths, and each call makes a new object tree. The battle
 * mark is a sprite with a RotateController set to move type 1. The tutorial's hand sprite is
 * turned into a button that sends OnclickHandtutorial to the root's TutorialController.
 */
using UnityEngine;

// Small prefabs of the map: the battle mark over the current stage and the tutorial's hand.
public static class MapPrefabs
{
    public static void Register()
    {
        Resources.Register("SelectMap/IconBattle", IconBattle);
        Resources.Register("Tutorial", Tutorial);
    }

    static GameObject IconBattle()
    {
        GameObject go = Build.Obj("IconBattle", null);
        go.AddComponent<tk2dSprite>().spriteName = "iconBattle";
        go.AddComponent<RotateController>().typeMove = 1;
        return go;
    }

    static GameObject Tutorial()
    {
        GameObject go = Build.Obj("Tutorial", null);
        TutorialController tutorial = go.AddComponent<TutorialController>();
        GameObject hand = Build.Sprite("Hand", go.transform, "hand").gameObject;
        Build.AddButton(hand, go, "OnclickHandtutorial");
        // AddButton put the BoxCollider on the hand, so this lookup must come after it.
        tutorial._box = hand.GetComponent<BoxCollider>();
        tutorial.Arrow = Build.Sprite("Arrow", go.transform, "arrow").gameObject;
        return go;
    }
}
