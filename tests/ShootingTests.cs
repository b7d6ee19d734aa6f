/*
 * Checks firing in the game scene, mostly against a single zombie, since OnlyZombie sets maxWave
 * to 1. Hold fires by keeping the mouse on a zombie's screen point for some frames and then
 * releasing it. The assertions then read health, clip and reserve ammo, the gun's second child,
 * bullets and sounds. Gun(6) is the gun these tests treat as equipped at the start; the shotgun
 * test switches to Gun(2).
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ShootingTests {
    /// <summary>
    /// The WeaponClass on slot i of Gui.gunsSpawned.
    /// </summary>
    static WeaponClass Gun(int i) => Gui.gunsSpawned[i].GetComponent<WeaponClass>();

    // The player holds the mouse on the zombie for some frames, then lets go.
    static void Hold(ZombieClass z, int frames) {
        for (int i = 0; i < frames; i++) {
            // The screen point is recomputed every step because the zombie keeps moving.
            Input.SetMouse(Camera.main.WorldToScreenPoint(z.transform.position), true);
            Engine.Step(Play.Frame);
        }
        Input.SetMouse(new Vector3(0, 0, 0), false);
    }

    static ZombieClass OnlyZombie() {
        Play.Load(2);
        Game.maxWave = 1;
        return Zombies()[0];
    }

    [Fact]
    public void HoldingTheMouseOnAZombieFiresTheGunAtIt() {
        ZombieClass z = OnlyZombie();
        WeaponClass gun = Gun(6);
        // A sound volume of 80 is expected to play the shot at 0.8.
        Setting.soundVolume = 80;
        Quaternion torso = Karakter.sirt.transform.rotation;
        Hold(z, 1);
        // A single step fires one shot: 25 damage, and the clip drops from 12 to 11.
        Assert.Equal((z.maxHealth - 25, 11), (z.health, gun.clippedAmmo));
        Assert.NotEqual(torso, Karakter.sirt.transform.rotation);
        Assert.True(gun.transform.GetChild(1).gameObject.activeSelf);
        AudioSource sound = Karakter.GetComponent<AudioSource>();
        Assert.True(sound.clip == gun.shotSound && sound.isPlaying && sound.volume == 0.8f);
        GameObject bullet = GameObject.Find("Bullet(Clone)");
        Assert.True(bullet.transform.forward.x > 0.99f);
        // Seven more steps fire nothing and the second child turns off. The next shot lands within
        // the four steps after that, dropping the clip to 10.
        Hold(z, 7);
        Assert.Equal(11, gun.clippedAmmo);
        Assert.False(gun.transform.GetChild(1).gameObject.activeSelf);
        Hold(z, 4);
        Assert.Equal(10, gun.clippedAmmo);
        Play.Run(4.1f);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
    }

    [Fact]
    public void ShotgunFiresThreePelletsHurtsTheOthersAndReloads() {
        Play.Load(2);
        // 2.1 s passes the 1.99 s cooldown, so a second zombie has spawned.
        Play.Run(2.1f);
        (ZombieClass aimed, ZombieClass other) = (Zombies()[0], Zombies()[1]);
        Scenes.gui.gunsSpawned[6].SetActive(false);
        Scenes.gui.gunsSpawned[2].SetActive(true);
        // One step after swapping the active gun, before firing.
        Engine.Step(Play.Frame);
        Hold(aimed, 1);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bullet").Length);
        // The aimed zombie is expected to lose 60 and the other 20 from the three pellets.
        Assert.Equal((aimed.maxHealth - 60, other.maxHealth - 20), (aimed.health, other.health));
        Assert.Equal(5, Gun(2).clippedAmmo);
        Play.Run(0.9f);
        // After 0.9 s, one round moves from the reserve to refill the clip to 6, leaving 29.
        Assert.Equal((6, 29), (Gun(2).clippedAmmo, Gun(2).nonClippedAmmo));
    }

    [Fact]
    public void EmptyClipReloadsFromTheReserveAndBlocksShotsMeanwhile() {
        ZombieClass z = OnlyZombie();
        WeaponClass gun = Gun(6);
        (gun.clippedAmmo, gun.nonClippedAmmo) = (2, 48);
        gun.Reload();
        // Reloading with 2 in the clip takes 10 from the reserve: 12 in the clip and 38 left.
        Assert.Equal((12, 38), (gun.clippedAmmo, gun.nonClippedAmmo));
        Play.Run(1.6f);
        (gun.clippedAmmo, gun.nonClippedAmmo) = (0, 0);
        gun.Reload();
        // With clip and reserve both empty, Reload does nothing and isReloading stays false.
        Assert.Equal((0, 0, false), (gun.clippedAmmo, gun.nonClippedAmmo, gun.isReloading));
        gun.nonClippedAmmo = 5;
        Hold(z, 1);
        // With an empty clip, holding the mouse starts a reload instead of a shot: 5 rounds move
        // in and the zombie is untouched.
        Assert.Equal((5, 0, z.maxHealth), (gun.clippedAmmo, gun.nonClippedAmmo, z.health));
        Assert.Equal(gun.reloadSound, Karakter.GetComponent<AudioSource>().clip);
        // The reload still blocks shots after 40 steps; within 10 more, one shot drops the clip to
        // 4.
        Hold(z, 40);
        Assert.Equal(5, gun.clippedAmmo);
        Hold(z, 10);
        Assert.Equal(4, gun.clippedAmmo);
    }

    [Fact]
    public void KilledZombiePaysShowsBloodAndGoesWithItsHealthBar() {
        ZombieClass z = OnlyZombie();
        Play.Run(0.1f);
        z.health = 10;
        // For example, speed 3, damage 5 and wave 1 give ceil(30 + 500) + 43 = 573 money.
        // Experience is expected to rise by the damage.
        int money = Mathf.CeilToInt(z.speed * 10 + z.damage * 100) + Game.wave * 43;
        Hold(z, 1);
        Assert.True(z.dead && !z.GetComponent<Collider>().enabled && !z.transform.GetChild(0).GetComponent<Animation>().enabled);
        Assert.True(z.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
        Assert.Equal((money, z.damage), (Game.money, Game.experience));
        // 2.1 s after death, the zombie and its health bar under HealthSliders are expected to be
        // gone.
        Play.Run(2.1f);
        Assert.Empty(Zombies());
        Assert.Equal(0, GameObject.Find("HealthSliders").transform.childCount);
    }

    [Fact]
    public void EveryZombieHasAHealthBarThatFollowsIt() {
        ZombieClass z = OnlyZombie();
        Play.Run(1);
        z.Damage(30);
        Engine.Step(Play.Frame);
        Assert.Equal(z.healthBar.transform, GameObject.Find("HealthSliders").transform.GetChild(0));
        Slider bar = z.healthBar.GetComponent<Slider>();
        Assert.Equal((z.maxHealth - 30, z.maxHealth), (bar.value, bar.maxValue));
        // The bar's x is expected to match the zombie's screen x to one decimal place.
        Assert.Equal(Camera.main.WorldToScreenPoint(z.transform.position).x, z.healthBar.transform.position.x, 1);
    }

    [Fact]
    public void PowerUpsAddDamageBurnSlowFireFasterReloadFasterAndBiggerClip() {
        ZombieClass z = OnlyZombie();
        CharacterClass c = Karakter;
        (c.moreDamage, c.incendiaryBullets, c.slownessAffect, c.fasterFire, c.fasterReload, c.biggerClip) = (true, true, true, true, true, true);
        float speed = z.speed;
        Hold(z, 1);
        // One shot is expected to cost 33 plus a 15 burn and to halve the zombie's speed.
        Assert.Equal((z.maxHealth - 33 - 15, speed / 2), (z.health, z.speed));
        Transform bullet = GameObject.Find("Bullet(Clone)").transform;
        Assert.True(bullet.GetChild(0).gameObject.activeSelf && !bullet.GetChild(1).gameObject.activeSelf);
        Play.Run(0.2f);
        // The gun can fire again after 0.2 s, sooner than the 8 or more steps needed without
        // fasterFire.
        Assert.True(Gun(6).canShoot);
        Play.Run(0.4f);
        // A second 15 burn lands within the next 0.4 s.
        Assert.Equal(z.maxHealth - 33 - 30, z.health);
        Play.Run(1.5f);
        Assert.Equal(speed, z.speed);
        Gun(6).clippedAmmo = 0;
        Gun(6).Reload();
        // The bigger clip takes 18 of the 48 reserve rounds, leaving 30.
        Assert.Equal((18, 30), (Gun(6).clippedAmmo, Gun(6).nonClippedAmmo));
        Play.Run(0.8f);
        Assert.False(Gun(6).isReloading);
    }
}
