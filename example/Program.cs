// Plays the game as Unity would host it: loads the scenes, runs the frames and hands on scripted input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
    const float Frame = 1 / 30f;

    public static void Main() {
        Engine.BuildScene = Scenes.Build;
        SceneManager.LoadScene(0);
        Engine.Step(Frame);
        Image logo = GameObject.Find("Logo").GetComponent<Image>();
        for (int i = 0; Scenes.loaded == 0; i++) {
            if (i % 15 == 0) Console.WriteLine($"t={Time.time:0.0}s logo alpha {logo.color.a:0.00}");
            Engine.Step(Frame);
        }

        Setting setting = Scenes.setting;
        Text[] texts = setting.language.textObjects;
        Console.WriteLine("menu: " + string.Join(" | ", texts.Select(t => t.text)));
        setting.SettingsTrigger();
        Console.WriteLine("settings panel open: " + setting.settingsPanel.activeSelf);
        setting.langSlider.value = 3;
        setting.UpdateFlag();
        Console.WriteLine("language slider 3, flag shown: " + setting.flags.Single(f => f.activeSelf).name);
        setting.soundSlider.value = 40;
        setting.musicSlider.value = 70;
        setting.graphicSlider.value = 2;
        setting.SaveChanges();
        Console.WriteLine($"saved: sound {Setting.soundVolume}, music {Setting.musicVolume}, language {Setting.lang}, quality {QualitySettings.GetQualityLevel()}, panel open: {setting.settingsPanel.activeSelf}");
        Console.WriteLine("menu: " + string.Join(" | ", texts.Select(t => t.text.Replace("\n", "\\n"))));
        Run(2);
        Console.WriteLine($"menu camera turned to y {Camera.main.transform.rotation.y:0.00}");
        Scenes.levelChange.ChangeLevel();
        Engine.Step(Frame);
    }

    static void Run(float seconds) {
        for (int i = 0; i < seconds / Frame; i++) Engine.Step(Frame);
    }
}
