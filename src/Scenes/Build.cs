using System;
using System.Reflection;
using UnityEngine;

// What the Unity editor did by hand for the scenes and prefabs: objects, sprites, texts and buttons.
// Art is blank: a sprite is just its name.
public static class Build
{
    public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component, new()
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    public static tk2dSprite Sprite(string name, Transform parent, string sprite, float x = 0, float y = 0)
    {
        tk2dSprite s = Add<tk2dSprite>(name, parent, x, y);
        s.spriteName = sprite;
        return s;
    }

    public static tk2dClippedSprite Clipped(string name, Transform parent, string sprite, float x = 0, float y = 0)
    {
        tk2dClippedSprite s = Add<tk2dClippedSprite>(name, parent, x, y);
        s.spriteName = sprite;
        return s;
    }

    public static tk2dTextMesh Text(string name, Transform parent, string text = "", float x = 0, float y = 0)
    {
        tk2dTextMesh t = Add<tk2dTextMesh>(name, parent, x, y);
        t.text = text;
        return t;
    }

    // A touchable button: its tk2dUIItem sends `method` to `target`; index >= 0 adds the IndexController the handler reads.
    public static GameObject Button(string name, Transform parent, GameObject target, string method, int index = -1, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, x, y);
        AddButton(go, target, method, index);
        return go;
    }

    public static tk2dUIItem AddButton(GameObject go, GameObject target, string method, int index = -1)
    {
        go.AddComponent<BoxCollider>();
        tk2dUIItem item = go.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = method;
        if (index >= 0) go.AddComponent<IndexController>().index = index;
        return item;
    }

    public static AudioSource Audio(string name, Transform parent, string clip)
    {
        AudioSource a = Add<AudioSource>(name, parent);
        a.clip = Clip(clip);
        a.loop = true;
        return a;
    }

    public static AudioClip Clip(string name)
    {
        AudioClip c = new AudioClip();
        c.name = name;
        return c;
    }

    // A prefab that a field points at: built once, inert, like those Resources.Load gives.
    public static GameObject Prefab(string path, Func<GameObject> builder)
    {
        Resources.Register(path, builder);
        return (GameObject)Resources.Load(path);
    }

    // The AudioController with one clip per sound (named after its field, less "clip") and its source.
    public static void Sounds()
    {
        AudioController audio = Add<AudioController>("AudioController", null);
        audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
        foreach (FieldInfo f in typeof(AudioController).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(audio, Clip(f.Name.Substring(4)));
    }

    public static Camera MainCamera(Transform parent = null)
    {
        GameObject go = Obj("Main Camera", parent);
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        return go.AddComponent<Camera>();
    }
}
