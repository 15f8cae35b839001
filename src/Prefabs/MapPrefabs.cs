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
        go.AddComponent<tk2dSprite>().spriteName = "hand";
        Build.AddButton(go, go, "OnclickHandtutorial");
        tutorial._box = go.GetComponent<BoxCollider>();
        tutorial.Arrow = Build.Sprite("Arrow", go.transform, "arrow").gameObject;
        return go;
    }
}
