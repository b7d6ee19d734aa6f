/*
 * Checks the upgrade screen in the game scene, driven by button names through Gui.ButtonClick. The
 * tests cover opening it when a wave is cleared, the tabs, spending money on ammo, repairs and
 * barricade parts, and spending XP on power-ups. They also cover buying and re-equipping guns, the
 * warning when funds fall short, and the M249, which needs an interstitial first. Interactable
 * checks that bought items can no longer be clicked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ShopTests {
    static bool Interactable(GameObject button) => button.GetComponent<Button>().interactable;

    [Fact]
    public void ClearedWaveOpensTheUpgradeScreenAndDoneStartsTheNext() {
        Play.Load(2);
        Game.maxWave = 1;
        // Killing the only zombie clears wave 1 once its 2.1 s removal has passed.
        Zombies()[0].Damage(1000);
        WeaponClass gun = Gui.gunsSpawned[6].GetComponent<WeaponClass>();
        gun.clippedAmmo = 3;
        Play.Run(2.1f);
        Assert.Equal((2, 2, true, false), (Game.dalga, Game.maxWave, Game.upgradeGUI.activeSelf, Game.inGameGUI.activeSelf));
        Assert.Equal("Banner BOTTOM_CENTER", admob.Admob.Instance().banner);
        // The clip, set to 3, is expected to be refilled to 12 when the wave ends.
        Assert.Equal(12, gun.clippedAmmo);
        Gui.ButtonClick("Done");
        Assert.Equal((null, false, true), (admob.Admob.Instance().banner, Game.upgradeGUI.activeSelf, Game.inGameGUI.activeSelf));
        Assert.Single(Zombies());
    }

    [Fact]
    public void TabsShowTheirPanelAloneAndShadeTheirButtonAndWarningIsDismissed() {
        Play.Load(2);
        Gui.ButtonClick("Powerups");
        Assert.Equal(new[] { false, true, false }, Gui.panels.Select(p => p.activeSelf));
        // The open tab's button is shaded to a red channel of 100; the others stay at 160.
        Assert.Equal(new[] { 160, 100, 160 }, Gui.buttons.Select(b => (int)System.Math.Round(b.GetComponent<Image>().color.r * 255)));
        Gui.Warning();
        Gui.ButtonClick("Warning");
        // Clicking Warning hides it and resets its text to "NULL".
        Assert.Equal((false, "NULL"), (Gui.warningObject.activeSelf, Gui.warningText.text));
    }

    [Fact]
    public void MoneyBuysAmmoRepairAndBarricadePartsAndShortShowsTheWarning() {
        Play.Load(2);
        Engine.Step(Play.Frame);
        Barricade.health = 50;
        Gui.ButtonClick("Repair");
        // Repair without money only shows the warning.
        Assert.Equal((true, 50f), (Gui.warningObject.activeSelf, Barricade.health));
        Game.money = 33000;
        foreach (string button in new[] { "Ammo", "Repair", "Varil", "Barikat", "Tel", "Kabin" }) Gui.ButtonClick(button);
        // 33000 covers exactly these six buys. The reserve goes from 48 to 58, health to 200 and
        // armor to 18.
        Assert.Equal((0, 58, 200f, 18f, true), (Game.money, Karakter.silah1.GetComponent<WeaponClass>().nonClippedAmmo, Barricade.health, Barricade.armor, Barricade.wired));
        Assert.True(Gui.barricades.All(b => b.activeSelf) && !Gui.barricadeButtons.Any(Interactable));
    }

    [Fact]
    public void XpBuysPowerUpsAndShortShowsTheWarning() {
        Play.Load(2);
        Gui.ButtonClick("SlownessAffect");
        // With no XP, the warning shows and the power-up stays off.
        Assert.True(Gui.warningObject.activeSelf && !Karakter.slownessAffect);
        Game.experience = 390;
        // 390 XP covers exactly these six power-ups.
        foreach (string button in new[] { "Damage", "FastFire", "IncendiaryBullets", "BiggerClip", "FasterReload", "SlownessAffect" }) Gui.ButtonClick(button);
        CharacterClass c = Karakter;
        Assert.True(c.moreDamage && c.fasterFire && c.incendiaryBullets && c.biggerClip && c.fasterReload && c.slownessAffect);
        Assert.Equal(0, Game.experience);
        Assert.DoesNotContain(Gui.powerUpButtons, Interactable);
    }

    [Fact]
    public void GunIsBoughtThenEquippedForFree() {
        Play.Load(2);
        Game.money = 3000;
        Gui.ButtonClick("Tec9");
        Gui.ButtonClick("Uzi");
        // Tec9 uses all 3000, so Uzi falls short.
        Assert.True(Gui.warningObject.activeSelf);
        Game.money = 7000;
        Gui.ButtonClick("Uzi");
        // Clicking a gun already bought equips it without cost, so money stays at 0.
        Gui.ButtonClick("Tec9");
        Engine.Step(Play.Frame);
        Assert.Equal(new[] { Gui.gunsSpawned[0] }, Gui.gunsSpawned.Where(g => g.activeSelf));
        Assert.Equal(Gui.gunsSpawned[0], Karakter.silah1);
        Assert.Equal((0, "Tec9 bought", "Tec9"), (Game.money, Gui.gunButtons[0].name, Gui.gunButtons[0].transform.GetChild(0).GetComponent<Text>().text));
    }

    [Fact]
    public void M249IsBehindAnInterstitialAd() {
        Play.Load(2);
        Gui.ButtonClick("M249");
        // The first M249 click shows the interstitial and uses it up. The second click, without
        // money, only warns.
        Assert.True(GameObject.Find("Reklam").GetComponent<Reklam>().izledi && !admob.Admob.Instance().isInterstitialReady());
        Gui.ButtonClick("M249");
        Assert.True(Gui.warningObject.activeSelf);
        Game.money = 125000;
        Gui.ButtonClick("M249");
        Assert.Equal((0, "M249izledi bought"), (Game.money, Gui.gunButtons[5].name));
        Assert.Equal(new[] { Gui.gunsSpawned[5] }, Gui.gunsSpawned.Where(g => g.activeSelf));

        Play.Load(2);
        // Admob.Instance is static, so the ad state survives the reload and is cleared here.
        // Without a ready ad, neither click unlocks the gun.
        admob.Admob.Instance().interstitialReady = false;
        Gui.ButtonClick("M249");
        Gui.ButtonClick("M249");
        Assert.Equal("M249", Gui.gunButtons[5].name);
    }
}
