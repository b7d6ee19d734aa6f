// Plays the game as Unity would host it: loads the scenes, runs the frames and hands on scripted input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main walks scene 0, then 1, then 2 in order, and time moves only through Engine.Step calls.
/// Every wait below is therefore a count of Frame-sized steps, not wall-clock time.
/// </summary>
public static class Program {
    /// <summary>
    /// One step is 1/30 s, so Run(2) loops while i &lt; 2 / Frame, about 60 steps.
    /// </summary>
    const float Frame = 1 / 30f;

    public static void Main() {
        // BuildScene is set before LoadScene so that loading scene 0 has Scenes.Build to build its
        // contents.
        Engine.BuildScene = Scenes.Build;
        SceneManager.LoadScene(0);
        Engine.Step(Frame);
        Image logo = GameObject.Find("Logo").GetComponent<Image>();
        // The splash runs until Scenes.loaded turns non-zero. The alpha is printed every 15 steps,
        // which is every half second at 30 steps a second.
        for (int i = 0; Scenes.loaded == 0; i++) {
            if (i % 15 == 0) Console.WriteLine($"t={Time.time:0.0}s logo alpha {logo.color.a:0.00}");
            Engine.Step(Frame);
        }

        Setting setting = Scenes.setting;
        // The same Text objects are read again after SaveChanges, so the second menu print shows
        // their new strings.
        Text[] texts = setting.language.textObjects;
        Console.WriteLine("menu: " + string.Join(" | ", texts.Select(t => t.text)));
        setting.SettingsTrigger();
        Console.WriteLine("settings panel open: " + setting.settingsPanel.activeSelf);
        // UpdateFlag reads the slider's value. Single throws unless exactly one flag is active
        // afterwards.
        setting.langSlider.value = 3;
        setting.UpdateFlag();
        Console.WriteLine("language slider 3, flag shown: " + setting.flags.Single(f => f.activeSelf).name);
        setting.soundSlider.value = 40;
        setting.musicSlider.value = 70;
        setting.graphicSlider.value = 2;
        setting.SaveChanges();
        Console.WriteLine($"saved: sound {Setting.soundVolume}, music {Setting.musicVolume}, language {Setting.lang}, quality {QualitySettings.GetQualityLevel()}, panel open: {setting.settingsPanel.activeSelf}");
        // Each newline becomes a literal \n so that a two-line label stays on one console line.
        Console.WriteLine("menu: " + string.Join(" | ", texts.Select(t => t.text.Replace("\n", "\\n"))));
        // Without an every argument, Run prints no HUD. It only lets the menu camera turn for 2 s.
        Run(2);
        Vector3 look = Camera.main.transform.forward;
        // Atan2(x, z) is the yaw: a forward of (0, 0, 1) gives 0, and looking to the right gives a
        // positive angle.
        Console.WriteLine($"menu camera turned {Math.Atan2(look.x, look.z) * 180 / Math.PI:0.00} degrees about y");
        Scenes.levelChange.ChangeLevel();
        Engine.Step(Frame);

        GameManager game = Scenes.game;
        Console.WriteLine("the player aims at the nearest zombie and holds the mouse");
        // Each step aims at the live zombie with the smallest x and holds the mouse on its screen
        // point. With no live zombie, the mouse is released at the origin. Run(Frame, 1) takes one
        // step and prints the HUD about once per second.
        while (!game.upgradeGUI.activeSelf) {
            GameObject target = GameObject.FindGameObjectsWithTag("Zombi").Where(z => !z.GetComponent<ZombieClass>().dead)
                .OrderBy(z => z.transform.position.x).FirstOrDefault();
            Input.SetMouse(target == null ? new Vector3(0, 0, 0) : Camera.main.WorldToScreenPoint(target.transform.position), target != null);
            Run(Frame, 1);
        }
        Input.SetMouse(new Vector3(0, 0, 0), false);
        // GameTests expects one K press to add 1000 money. Each press here gets its own step.
        for (int i = 0; i < 6; i++) {
            Input.PressKey(KeyCode.K);
            Engine.Step(Frame);
        }
        Console.WriteLine("key K pressed 6 times");
        Hud();
        Console.WriteLine("wave cleared: upgrade screen " + game.upgradeGUI.activeSelf + ", banner " + admob.Admob.Instance().banner);
        // M249 is clicked twice: ShopTests expects the first click to show the interstitial and
        // the second, without enough money, to show the warning. The following Warning click
        // dismisses it.
        foreach (string button in new[] { "Weapons", "Tec9", "Ammo", "Powerups", "BiggerClip", "FasterReload", "Damage", "Warning", "Barricades", "Varil", "M249", "M249", "Warning", "Done" }) {
            Scenes.gui.ButtonClick(button);
            Console.WriteLine($"clicked {button}: {game.money} $, {game.experience} XP, warning shown: {Scenes.gui.warningObject.activeSelf}");
        }
        Console.WriteLine("the player stops shooting");
        while (!game.gameOverGUI.activeSelf) Run(Frame, 1);
        Console.WriteLine($"game over: game-over screen {game.gameOverGUI.activeSelf}, in-game GUI {game.inGameGUI.activeSelf}");
        Run(1, 1);
        // GameTests expects Restart plus one step to load scene 1 again.
        game.Restart();
        Engine.Step(Frame);
    }

    static void Hud() {
        Console.WriteLine($"t={Time.time:0.0}s wave {Scenes.game.waveText.text}, ammo {Scenes.game.ammoText.text}, {Scenes.gui.moneyText.text}, {Scenes.gui.expText.text}, " +
            $"barricade {Scenes.game.healthBar.value:0}/{Scenes.game.healthBar.maxValue:0}, zombies {GameObject.FindGameObjectsWithTag("Zombi").Length}");
    }

    // Runs frames, printing the HUD every `every` seconds.
    static void Run(float seconds, float every = 0) {
        for (int i = 0; i < seconds / Frame; i++) {
            Engine.Step(Frame);
            // The remainder is below Frame only in the step just after each multiple of every.
            // With every = 1, that is near t = 1.0, 2.0 and so on.
            if (every > 0 && Time.time % every < Frame) Hud();
        }
    }
}
