/*
 * Checks the menu scene, scene 1, through the Setting object that Scenes exposes. The tests cover
 * the settings panel toggle, saving slider values into Setting's statics and QualitySettings, the
 * flag shown for a language value, and the translated menu labels, including after a reload. They
 * also check the camera's slow turn and the Play button loading scene 2.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
    /// <summary>
    /// The current strings of the menu labels, in the order Play, Settings, Save.
    /// </summary>
    static string[] Texts() => Scenes.setting.language.textObjects.Select(t => t.text).ToArray();

    [Fact]
    public void SettingsButtonOpensThenClosesThePanel() {
        Play.Load(1);
        Scenes.setting.SettingsTrigger();
        Assert.True(Scenes.setting.settingsPanel.activeSelf);
        Scenes.setting.SettingsTrigger();
        Assert.False(Scenes.setting.settingsPanel.activeSelf);
    }

    [Fact]
    public void SaveAppliesVolumesQualityAndLanguageAndClosesThePanel() {
        Play.Load(1);
        Setting setting = Scenes.setting;
        setting.SettingsTrigger();
        setting.soundSlider.value = 40;
        setting.musicSlider.value = 70;
        setting.graphicSlider.value = 2;
        setting.langSlider.value = 3;
        setting.SaveChanges();
        Assert.Equal((40f, 70f, 3, 2), (Setting.soundVolume, Setting.musicVolume, Setting.lang, QualitySettings.GetQualityLevel()));
        // Language 3 is expected to break the save label over two lines, while language 0 keeps it
        // on one.
        Assert.Equal(new[] { "Play", "Settings", "Save\nand close" }, Texts());
        Assert.False(setting.settingsPanel.activeSelf);
    }

    [Fact]
    public void FlagFollowsTheLanguageSlider() {
        Play.Load(1);
        Scenes.setting.langSlider.value = 7;
        Scenes.setting.UpdateFlag();
        Assert.Equal(new[] { "Flag 7" }, Scenes.setting.flags.Where(f => f.activeSelf).Select(f => f.name));
    }

    [Fact]
    public void SavedLanguageIsShownWhenTheSceneStartsAndSettingLivesOn() {
        // The language is set before loading because the labels are expected to be chosen when the
        // scene starts.
        Setting.lang = 0;
        Play.Load(1);
        Assert.Equal(new[] { "Play", "Settings", "Save and close" }, Texts());
        Setting old = Scenes.setting;
        // The rename lets Find locate this object after the reload. The test expects the same
        // Setting object to survive and language 4 to give the German labels.
        old.name = "Kept setting";
        old.langSlider.value = 4;
        old.SaveChanges();
        Play.Load(1);
        Assert.Equal(old.gameObject, GameObject.Find("Kept setting"));
        Assert.Equal(4, Setting.lang);
        Assert.Equal(new[] { "Spielen", "Einstellungen", "Speichern\nund schließen" }, Texts());
    }

    // Degrees the camera looks to the right of straight ahead.
    static float Turned(Transform cam) => (float)(Math.Atan2(cam.forward.x, cam.forward.z) * 180 / Math.PI);

    [Fact]
    public void MenuCameraTurnsTowardsFifteen() {
        Play.Load(1);
        Transform cam = Camera.main.transform;
        Play.Run(0.5f);
        float y = Turned(cam);
        Play.Run(0.5f);
        // The angle after 0.5 s must be at least 1 degree, and at least 1 degree below the angle
        // at 1 s, so the camera is still turning.
        Assert.InRange(y, 1f, Turned(cam) - 1f);
        Assert.True(Turned(cam) < 15f);
        Assert.Equal(0f, cam.forward.y, 4);
    }

    [Fact]
    public void PlayLoadsTheGame() {
        Play.Load(1);
        Scenes.levelChange.ChangeLevel();
        // One step is needed before Scenes.loaded shows scene 2.
        Engine.Step(Play.Frame);
        Assert.Equal(2, Scenes.loaded);
    }
}
