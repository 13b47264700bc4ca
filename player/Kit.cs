// Scene-building helpers for the player: objects, components, blank placeholder art and wired
// buttons, as a scene asset would hold them.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Kit
{
    static int placed;

    /// <summary>An object at a place of its own on the screen.</summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.position = new Vector3(++placed % 10000, 0, 0);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        var component = go.AddComponent<T>();
        // The engine leaves an array field that the scene does not set empty, never null.
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (field.FieldType.IsArray && field.GetValue(component) == null)
                field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
        set?.Invoke(component);
        return component;
    }

    public static Sprite Art(string name) => new Sprite(name);

    public static Sprite[] Art(params string[] names) => Array.ConvertAll(names, n => new Sprite(n));

    public static AudioClip[] Clips(params string[] names) => Array.ConvertAll(names, n => new AudioClip(n));

    public static Image Picture(GameObject go, string sprite) => Add<Image>(go, i => i.sprite = sprite == null ? null : Art(sprite));

    public static GameObject Picture(string name, GameObject parent, string sprite, bool active = true)
    {
        var go = Obj(name, parent, active);
        Picture(go, sprite);
        return go;
    }

    public static Text Label(string name, GameObject parent, string text = "", bool active = true) =>
        Add<Text>(Obj(name, parent, active), t => t.text = text);

    public static GameObject Button(string name, GameObject parent, UnityAction onClick, string sprite = null)
    {
        var go = Picture(name, parent, sprite ?? name + " button");
        Add<Button>(go).onClick.AddListener(onClick);
        return go;
    }

    /// <summary>A dialogue under its overlay, both as the scripts open them.</summary>
    public static GameObject Dialogue(string name, GameObject parent, bool overlayActive = false) =>
        Picture(name, Obj(name + "Overlay", parent, overlayActive), name + " panel");
}
