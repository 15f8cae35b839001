using UnityEngine;

// The two loading scenes: a bar that fills, then the map (type 0) or the battle (type 1).
public static class LoadingScene
{
    public static void BuildSelectMap() { Make(0); }

    public static void BuildGamePlay() { Make(1); }

    static void Make(int type)
    {
        global::Build.MainCamera();
        global::Build.Sounds();
        LoadingController loading = global::Build.Add<LoadingController>("Loading", null);
        global::Build.Text("Text", loading.transform, "Loading...", 0, 0.5f);
        loading.clipBar = global::Build.Clipped("Bar", loading.transform, "loadingBar", 0, -0.5f);
        loading.clipBar.ClipRect = new Rect(-1, 0, 1, 1);
        loading.typeOfLoading = type;
    }
}
