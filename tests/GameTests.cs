/*
 * Checks the game scene, scene 2, with each test starting from Play.Load(2) and driving it frame
 * by frame through Play.Run and Engine.Step. The tests cover zombie spawning and scaling with the
 * wave, a zombie's walk-and-hit loop on the barricade with its sound, particles and camera shake,
 * the HUD texts, game over and restart, the K key and barricade upgrades. Each test writes the
 * fields it needs on GameManager, BarricadeClass or the static Setting before stepping.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests {
    /// <summary>
    /// Maps a spawned zombie back to its prefab by matching its name with "(Clone)" appended. First
    /// throws if none of the three prefabs matches.
    /// </summary>
    static ZombieClass Prefab(ZombieClass z) =>
        new[] { Game.zombiPrefab1, Game.zombiPrefab2, Game.zombiPrefab3 }.First(p => z.name == p.name + "(Clone)").GetComponent<ZombieClass>();

    [Fact]
    public void ZombiesSpawnAtOnceThenEachCoolDownUpToMaxWaveTougherWithTheWave() {
        Play.Load(2);
        ZombieClass first = Assert.Single(Zombies());
        Assert.Equal(Game.zombiSpawn.transform.position.x, first.transform.position.x);
        Assert.Equal((Prefab(first).health, Prefab(first).speed), (first.maxHealth, first.speed));
        // The first spawn is expected to cut coolDown by 0.01, from 2 to 1.99.
        Assert.Equal(1.99f, Game.coolDown, 4);
        // The wave is raised before the next spawn, so the second zombie is expected to be 36
        // health, 2 damage and 3 speed above its prefab.
        Game.wave = 30;
        // 1.95 s is still inside the 1.99 s cooldown; the further 0.1 s passes it.
        Play.Run(1.95f);
        Assert.Single(Zombies());
        Play.Run(0.1f);
        ZombieClass second = Zombies()[1];
        Assert.Equal((Prefab(second).health + 36, Prefab(second).damage + 2, Prefab(second).speed + 3), (second.maxHealth, second.damage, second.speed));
        Assert.Equal(1.98f, Game.coolDown, 4);
        Play.Run(8);
        // After about 10 s in all, the count is expected to stop at 5.
        Assert.Equal(5, Zombies().Length);
    }

    [Fact]
    public void LaterWavesSpawnAllThreeKindsOfZombie() {
        Play.Load(2);
        (Game.wave, Game.maxWave, Game.coolDown) = (110, 40, 0.1f);
        Play.Run(3);
        Assert.Equal(new[] { "Zombi1", "Zombi2", "Zombi3" }, Zombies().Select(z => Prefab(z).name).Distinct().OrderBy(n => n));
    }

    [Fact]
    public void ZombieWalksToTheBarricadeAndHitsItInALoop() {
        Play.Load(2);
        // maxWave 1 keeps a single zombie. A sound volume of 50 is expected to give a hit volume
        // of 0.5.
        Game.maxWave = 1;
        Setting.soundVolume = 50;
        Barricade.wired = true;
        ZombieClass z = Zombies()[0];
        float x = z.transform.position.x;
        Play.Run(0.5f);
        Assert.True(z.transform.position.x < x && z.transform.GetChild(0).GetComponent<Animation>().IsPlaying("Walk"));
        // Steps until the barricade first loses health. The 600-step cap (20 s) ends the loop even
        // if no hit lands.
        for (int i = 0; i < 600 && Barricade.health == 200; i++) Engine.Step(Play.Frame);
        Assert.False(z.walk);
        // A hit removes damage / armor * 10. With the starting armor of 10, that is exactly the
        // zombie's damage: for example, 5 damage leaves 195. With wired set, the zombie is also
        // expected to lose 25.
        Assert.Equal(200 - z.damage / Barricade.armor * 10, Barricade.health, 3);
        Assert.Equal(z.maxHealth - 25, z.health);
        AudioSource hit = Game.GetComponent<AudioSource>();
        Assert.True(hit.isPlaying && Game.ps.isPlaying);
        Assert.Equal(0.5f, hit.volume);
        Transform cam = Camera.main.transform;
        // One step after the hit the camera is off z = -10, and 0.2 s later it is expected back at
        // (0, 0, -10).
        Engine.Step(Play.Frame);
        Assert.NotEqual(-10f, cam.position.z);
        Play.Run(0.2f);
        Assert.Equal(new Vector3(0, 0, -10), cam.position);
        Play.Run(8 / z.speed + 0.2f);
        Assert.Equal(200 - 2 * z.damage / Barricade.armor * 10, Barricade.health, 3);
    }

    [Fact]
    public void HudShowsBarricadeWaveAmmoMoneyAndXp() {
        Play.Load(2);
        (Barricade.health, Game.money, Game.experience) = (150, 1234, 56);
        // One step lets the HUD pick up the values written above.
        Engine.Step(Play.Frame);
        Assert.Equal((150f, 200f), (Game.healthBar.value, Game.healthBar.maxValue));
        Assert.Equal(new[] { "1", "12 / 48", "1234 $", "56 XP" }, new[] { Game.waveText, Game.ammoText, Scenes.gui.moneyText, Scenes.gui.expText }.Select(t => t.text));
    }

    [Fact]
    public void GameOverWhenTheBarricadeFallsThenRestartLoadsTheMenu() {
        Play.Load(2);
        Play.Run(1);
        // 1000 damage is far above the barricade's 200 health.
        Barricade.Damage(1000);
        Assert.Equal((true, false, false), (Game.gameOverGUI.activeSelf, Game.inGameGUI.activeSelf, Game.gameState));
        AudioSource sound = Game.GetComponent<AudioSource>();
        Assert.True(sound.clip == Game.yikilma && sound.isPlaying && sound.volume == 0.3f);
        Assert.True(Camera.main.GetComponent<CameraShaker>().shakeTime > 0);
        ZombieClass z = Assert.Single(Zombies());
        Vector3 at = z.transform.position;
        // After game over, the zombie is expected to stay where it is and no new zombie to spawn.
        Play.Run(3);
        Assert.Equal(at, z.transform.position);
        Assert.Single(Zombies());
        Game.Restart();
        Engine.Step(Play.Frame);
        Assert.Equal(1, Scenes.loaded);
    }

    [Fact]
    public void KeyKGivesAThousand() {
        Play.Load(2);
        Input.PressKey(KeyCode.K);
        Play.Run(0.1f);
        Assert.Equal(1000, Game.money);
    }

    [Fact]
    public void BarricadeUpgradeRaisesOnlyTheNamedValue() {
        Play.Load(2);
        BarricadeClass b = Barricade;
        b.Upgrade("armor", 2);
        b.Upgrade("maxHealth", 50);
        b.Upgrade("health", -20);
        // "speed" is not a barricade value, so it changes nothing. The others give 10 + 2 armor,
        // 200 + 50 max health and 200 - 20 health.
        b.Upgrade("speed", 99);
        Assert.Equal((12f, 250f, 180f), (b.armor, b.maxHealth, b.health));
    }
}
