// The host's part of loading a scene: creates its objects and sets the fields a Unity scene file would.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    public static int loaded = -1;

    public static void Build(int scene) {
        loaded = scene;
        Console.WriteLine("== scene " + scene + " loaded");
        if (scene == 0) BuildSplash();
    }

    // A new object with component T, under parent.
    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new() {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent);
        o.SetActive(active);
        return o.AddComponent<T>();
    }

    static void BuildSplash() {
        Image logo = Make<Image>("Logo");
        logo.color = new Color(1, 1, 1, 0);
        Make<Splash>("Splash").logo = logo;
    }
}
