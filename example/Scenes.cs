// The host's part of loading a scene: creates its objects and sets the fields a Unity scene file would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    /// <summary>
    /// Index last passed to Build; it stays -1 until the first call.
    /// </summary>
    public static int loaded = -1;
    // What the scene's buttons are wired to.
    public static Setting setting;
    public static LevelChange levelChange;
    public static GameManager game;
    public static GUIManager gui;

    /// <summary>
    /// Only indices 0 and 1 pick the splash and the menu. Any other value, such as -1 or 7, builds
    /// the game scene.
    /// </summary>
    public static void Build(int scene) {
        loaded = scene;
        Console.WriteLine("== scene " + scene + " loaded");
        if (scene == 0) BuildSplash();
        else if (scene == 1) BuildMenu();
        else BuildGame();
    }

    /// <summary>
    /// Makes a root object unless a parent is given. With active false, the object and everything
    /// later made under it are inactive in hierarchy, so the engine runs none of their behaviours
    /// and GameObject.Find and FindGameObjectsWithTag skip them until SetActive(true). SetParent
    /// does not move the new object off the world origin; only later moves of the parent carry it
    /// along.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true) {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent);
        o.SetActive(active);
        return o;
    }

    // A new object with component T, under parent.
    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new() {
        // AddComponent builds T with new(), which is why T needs a public parameterless
        // constructor.
        return Make(name, parent, active).AddComponent<T>();
    }

    static void BuildSplash() {
        Image logo = Make<Image>("Logo");
        // Alpha 0, so the logo starts fully transparent.
        logo.color = new Color(1, 1, 1, 0);
        Make<Splash>("Splash").logo = logo;
    }

    static void BuildMenu() {
        GameObject cam = Make("Main Camera");
        // Camera.main finds the camera by this tag, and only on an object that also has a Camera
        // component.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraShaggy>();

        Language language = Make<Language>("Language");
        // Makes one Text per English label, named after it and showing it. The order Play,
        // Settings, Save and close is the order each translations array below follows, entry for
        // entry.
        language.textObjects = new[] { "Play", "Settings", "Save and close" }.Select(t => {
            Text text = Make<Text>(t);
            text.text = t;
            return text;
        }).ToArray();
        // Twelve translation arrays, the same count as the language slider's maximum and the flags
        // below.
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
        // Created inactive, so the sliders and flags parented to it are inactive in hierarchy
        // until the panel is switched on.
        setting.settingsPanel = Make("Settings panel", null, false);
        Slider Slide(string name, float value, float max) {
            Slider slider = Make<Slider>(name, setting.settingsPanel.transform);
            slider.maxValue = max;
            slider.value = value;
            return slider;
        }
        // Graphics, sound and music each start at their maximum, while language starts at 1 of 12.
        setting.graphicSlider = Slide("Graphics", 5, 5);
        setting.langSlider = Slide("Language", 1, 12);
        setting.soundSlider = Slide("Sound", 100, 100);
        setting.musicSlider = Slide("Music", 100, 100);
        // Range(1, 12) yields 1 to 12, and only Flag 1 starts active, which matches the language
        // slider's starting value of 1.
        setting.flags = Enumerable.Range(1, 12).Select(i => Make("Flag " + i, setting.settingsPanel.transform, i == 1)).ToArray();

        levelChange = Make<LevelChange>("LevelChange");
    }

    static void BuildGame() {
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        // At z -10 the camera sits in front of objects at z 0. The engine's rays start at the
        // camera's z and run along +z, so they reach those objects.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraShaker>();
        // Inactive root for templates: the zombies, bullet and zombie health slider under it never
        // run or collide themselves. Instantiate copies a template's own active flag, which Make
        // left true, and gives the clone no parent, so clones are live.
        Transform prefabs = Make("Prefabs", null, false).transform;

        game = Make<GameManager>("GameManager");
        // After Play, this AudioSource reports isPlaying for the hit clip's length of 0.3 s.
        game.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "hit", length = 0.3f };
        game.gameState = true;
        game.dalga = 1;
        game.maxWave = 5;
        game.coolDown = 2;
        game.zombiSpawn = Make("Zombie spawn");
        game.zombiSpawn.transform.position = new Vector3(10, 1, 0);
        // Builds one zombie template. The Zombi tag, the collider and the clip names Walk, Attack
        // and idle (lower-case i) are looked up by those exact strings. The 1×2×1 scale also sets
        // the size of the collider's box.
        GameObject Zombie(string name, float health, int damage, float speed) {
            ZombieClass z = Make<ZombieClass>(name, prefabs);
            z.gameObject.tag = "Zombi";
            z.gameObject.AddComponent<Collider>();
            z.transform.localScale = new Vector3(1, 2, 1);
            (z.health, z.damage, z.speed) = (health, damage, speed);
            Animation anim = Make<Animation>("Model", z.transform);
            foreach (string clip in new[] { "Walk", "Attack", "idle" }) anim.AddClip(new AnimationClip { name = clip }, clip);
            Make("Blood", anim.transform, false);
            return z.gameObject;
        }
        game.zombiPrefab1 = Zombie("Zombi1", 100, 10, 2);
        game.zombiPrefab2 = Zombie("Zombi2", 150, 15, 3);
        game.zombiPrefab3 = Zombie("Zombi3", 200, 20, 2.5f);
        game.yikilma = new AudioClip { name = "crash", length = 2 };

        BarricadeClass barricade = Make<BarricadeClass>("BarricadeClassed");
        barricade.gameObject.tag = "Barricade";
        barricade.gameObject.AddComponent<Collider>();
        // With both at scale (1, 2, 1) and spawning at (10, 1, 0), a zombie overlaps the barricade
        // once its x is within 1 of 0. At x = 1 the gap doubled is 2, which is not more than the
        // summed widths of 2.
        barricade.transform.position = new Vector3(0, 1, 0);
        barricade.transform.localScale = new Vector3(1, 2, 1);
        (barricade.health, barricade.maxHealth, barricade.armor, barricade.gameManager) = (200, 200, 10, game.gameObject);
        game.barricade = barricade.gameObject;
        game.ps = Make<ParticleSystem>("Blood particles", barricade.transform);

        // In-game GUI starts visible. The game-over and upgrade screens start hidden, and every
        // upgrade panel, tab and button is built under the upgrade screen.
        Transform inGame = (game.inGameGUI = Make("In-game GUI")).transform;
        game.healthBar = Make<Slider>("Barricade health", inGame);
        game.ammoText = Make<Text>("Ammo", inGame);
        game.waveText = Make<Text>("Wave", inGame);
        game.gameOverGUI = Make("Game over GUI", null, false);
        Transform upgrade = (game.upgradeGUI = Make("Upgrade GUI", null, false)).transform;

        CharacterClass karakter = Make<CharacterClass>("Karakter");
        karakter.gameObject.AddComponent<AudioSource>();
        karakter.gameManager = game.gameObject;
        karakter.sirt = Make("Sirt", karakter.transform);
        karakter.silahPos1 = Make("silahPos1", karakter.sirt.transform);
        GameObject bullet = Make<Bullet>("Bullet", prefabs).gameObject;
        bullet.tag = "Bullet";
        Make("Fire trail", bullet.transform);
        Make("Trail", bullet.transform);
        // One shot clip and one reload clip are shared by every weapon.
        AudioClip shot = new AudioClip { name = "shot", length = 0.2f }, reload = new AudioClip { name = "reload", length = 1.5f };
        // Each entry gives damage, clip size, reserve ammo and fireRate; for example, Uzi deals 22
        // and holds 25 with 125 in reserve. Pistol must stay last, because it is the weapon left
        // out of the buy buttons below.
        var guns = new (string name, int damage, int clip, int reserve, float fireRate)[] {
            ("Tec9", 20, 20, 100, 0.1f), ("Uzi", 22, 25, 125, 0.08f), ("Shotgun", 60, 6, 30, 0.8f), ("Awp", 150, 5, 25, 1.5f),
            ("Ak47", 40, 30, 150, 0.12f), ("M249", 35, 100, 300, 0.07f), ("Pistol", 25, 12, 48, 0.3f) };
        GameObject[] spawned = guns.Select(g => {
            // Only Pistol starts active. Each weapon starts with a full clip (clippedAmmo equals
            // maxClippedAmmo), and only Shotgun gets isShotgun.
            WeaponClass w = Make<WeaponClass>(g.name, karakter.silahPos1.transform, g.name == "Pistol");
            (w.bullet, w.weaponDamage, w.maxClippedAmmo, w.clippedAmmo, w.nonClippedAmmo) = (bullet, g.damage, g.clip, g.clip, g.reserve);
            (w.fireRate, w.shotSound, w.reloadSound, w.isShotgun) = (g.fireRate, shot, reload, g.name == "Shotgun");
            Make("Model", w.transform);
            Make("Muzzle flash", w.transform, false);
            Make<ParticleSystem>("Smoke", w.transform);
            return w.gameObject;
        }).ToArray();
        // Placed after its children exist, so the position setter shifts sirt, silahPos1 and every
        // weapon by the same (-4, 1, 0) delta. Setting it first would leave them at the origin.
        karakter.transform.position = new Vector3(-4, 1, 0);

        Make<Reklam>("Reklam");
        Make("HealthSliders");
        gui = Make<GUIManager>("GUIManager");
        gui.gameManager = game;
        gui.moneyText = Make<Text>("Money", inGame);
        gui.expText = Make<Text>("XP", inGame);
        gui.slider = Make<Slider>("Zombie health", prefabs).gameObject;
        // Panel order matters: index 0 (Weapons), 1 (Powerups) and 2 (Barricades) are used below
        // to parent their buttons.
        gui.panels = new[] { "Weapons", "Powerups", "Barricades" }.Select(n => Make(n + " panel", upgrade)).ToArray();
        gui.buttons = new[] { "Weapons", "Powerups", "Barricades" }.Select(n => Make<Image>(n + " tab", upgrade).gameObject).ToArray();
        gui.powerUpButtons = new[] { "Damage", "FastFire", "IncendiaryBullets", "BiggerClip", "FasterReload", "SlownessAffect" }
            .Select(n => Make<Button>(n, gui.panels[1].transform).gameObject).ToArray();
        // One array feeds both barricadeButtons and barricades, so button i and part i share a
        // name. The parts start hidden under the barricade.
        string[] parts = { "Varil", "Barikat", "Tel", "Kabin" };
        gui.barricadeButtons = parts.Select(n => Make<Button>(n, gui.panels[2].transform).gameObject).ToArray();
        gui.barricades = parts.Select(n => Make(n + " part", barricade.transform, false)).ToArray();
        // Take(6) leaves out only Pistol, so gunButtons[i] matches gunsSpawned[i] for i from 0 to
        // 5, and gunsSpawned[6], the Pistol, has no button.
        gui.gunButtons = guns.Take(6).Select(g => {
            GameObject button = Make<Button>(g.name, gui.panels[0].transform).gameObject;
            Make<Text>("Label", button.transform).text = "Buy";
            return button;
        }).ToArray();
        gui.gunsSpawned = spawned;
        gui.warningObject = Make("Warning", upgrade, false);
        gui.warningText = Make<Text>("Warning text", gui.warningObject.transform);
    }
}
