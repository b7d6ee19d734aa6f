// The host's part of loading a scene: creates its objects and sets the fields a Unity scene file would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    public static int loaded = -1;
    // What the scene's buttons are wired to.
    public static Setting setting;
    public static LevelChange levelChange;

    public static void Build(int scene) {
        loaded = scene;
        Console.WriteLine("== scene " + scene + " loaded");
        if (scene == 0) BuildSplash();
        else if (scene == 1) BuildMenu();
    }

    static GameObject Make(string name, Transform parent = null, bool active = true) {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent);
        o.SetActive(active);
        return o;
    }

    // A new object with component T, under parent.
    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new() {
        return Make(name, parent, active).AddComponent<T>();
    }

    static void BuildSplash() {
        Image logo = Make<Image>("Logo");
        logo.color = new Color(1, 1, 1, 0);
        Make<Splash>("Splash").logo = logo;
    }

    static void BuildMenu() {
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraShaggy>();

        Language language = Make<Language>("Language");
        language.textObjects = new[] { "Play", "Settings", "Save and close" }.Select(t => {
            Text text = Make<Text>(t);
            text.text = t;
            return text;
        }).ToArray();
        language.translationsTurkish = new[] { "Oyna", "Ayarlar", "Kaydet<br>ve kapat" };
        language.translationsAzerbaijanese = new[] { "Oyna", "Parametrlər", "Yadda saxla<br>və bağla" };
        language.translationsEnglish = new[] { "Play", "Settings", "Save<br>and close" };
        language.translationsGerman = new[] { "Spielen", "Einstellungen", "Speichern<br>und schließen" };
        language.translationsPolish = new[] { "Graj", "Ustawienia", "Zapisz<br>i zamknij" };
        language.translationsFrench = new[] { "Jouer", "Paramètres", "Enregistrer<br>et fermer" };
        language.translationsItalian = new[] { "Gioca", "Impostazioni", "Salva<br>e chiudi" };
        language.translationsIndonesian = new[] { "Main", "Pengaturan", "Simpan<br>dan tutup" };
        language.translationsPortequese = new[] { "Jogar", "Definições", "Guardar<br>e fechar" };
        language.translationsBrazilian = new[] { "Jogar", "Configurações", "Salvar<br>e fechar" };
        language.translationsRussian = new[] { "Играть", "Настройки", "Сохранить<br>и закрыть" };
        language.translationsSpanish = new[] { "Jugar", "Ajustes", "Guardar<br>y cerrar" };

        setting = Make<Setting>("Setting");
        setting.language = language;
        setting.settingsPanel = Make("Settings panel", null, false);
        Slider Slide(string name, float value, float max) {
            Slider slider = Make<Slider>(name, setting.settingsPanel.transform);
            slider.maxValue = max;
            slider.value = value;
            return slider;
        }
        setting.graphicSlider = Slide("Graphics", 5, 5);
        setting.langSlider = Slide("Language", 1, 12);
        setting.soundSlider = Slide("Sound", 100, 100);
        setting.musicSlider = Slide("Music", 100, 100);
        setting.flags = Enumerable.Range(1, 12).Select(i => Make("Flag " + i, setting.settingsPanel.transform, i == 1)).ToArray();

        levelChange = Make<LevelChange>("LevelChange");
    }
}
