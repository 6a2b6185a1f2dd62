/*
 * Drives the helicopter's weapons, alarms, damage and radar through the game's own components and
 * reads the results back off the HUD. Each test starts a level, gives input or calls a component,
 * then checks HUD texts, fill amounts, sprites or the radar's target list.
 */
using BelvaLia.PhysicsModel;
using BelvaLia.Radar;
using BelvaLia.Weapons.Alarm;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    [Fact]
    public void FiringSpendsAmmoReloadsAndSwitchingChangesTheIcon()
    {
        StartLevel();
        Engine.Step();
        Input.Set("Fire1", 1);
        Engine.Step();
        // One step with Fire1 held spends exactly one round of the 30.
        Assert.Equal("29/30", Hud.BulletCount.text);
        Assert.Equal(1f, Hud.ReloadProcess.fillAmount);

        Engine.Run(0.6f);
        Input.Set("Fire1", 0);
        Engine.Run(0.5f);
        // Holding fire for 0.6 s empties the magazine, and 0.5 s after release the reload bar is
        // between 0.7 and 0.8.
        Assert.Equal("0/30", Hud.BulletCount.text);
        Assert.InRange(Hud.ReloadProcess.fillAmount, 0.7f, 0.8f);
        // The reload finishes within 1.6 s more, refilling the count and the bar.
        Engine.Run(1.6f);
        Assert.Equal("30/30", Hud.BulletCount.text);
        Assert.Equal(1f, Hud.ReloadProcess.fillAmount);

        // WeaponIcons: Minigun 0, MiniRocket 1, Mortar 2, Rocket 3, Bomb 4, Standard 5.
        Input.Set("Mouse ScrollWheel", 1);
        // The wheel is held for one step and then released, so only one switch happens: it lands
        // on icon 3 with a 4/4 magazine.
        Engine.Step();
        Input.Set("Mouse ScrollWheel", 0);
        Engine.Step();
        Assert.Same(Hud.WeaponIcons[3], Hud.WeaponIcon.sprite);
        Assert.Equal("4/4", Hud.BulletCount.text);
        Hud.SwitchUpWeapon();
        // Switching up from the Rocket icon (3) lands on the Minigun icon (0).
        Assert.Same(Hud.WeaponIcons[0], Hud.WeaponIcon.sprite);
        Input.Set("Mouse ScrollWheel", -1);
        Engine.Step();
        Assert.Same(Hud.WeaponIcons[3], Hud.WeaponIcon.sprite);
    }

    [Fact]
    public void AlarmsShowAndHideAndDamageMovesTheHealthBar()
    {
        StartLevel();
        var alarm = Player.GetComponent<WeaponAlarm>();
        var damage = Player.GetComponent<PlayerDamageManager>();

        alarm.OnRocketAlarm(true);
        Assert.True(Hud.RocketAlarm.activeSelf);
        alarm.OnRocketAlarm(false);
        Assert.False(Hud.RocketAlarm.activeSelf);
        alarm.OnRadarAlarm(true);
        Assert.True(Hud.EnemyRadarAlarm.activeSelf);

        damage.TakeDamage(25);
        Assert.Equal(0.75f, Hud.Hpvalue.fillAmount);
        // Image.fillAmount clamps its value into 0..1, so the overshooting damage reads exactly 0.
        damage.TakeDamage(200);
        Assert.Equal(0f, Hud.Hpvalue.fillAmount);
        Assert.True(damage.died);

        alarm.OnRadarAlarm(false);
        // After death, turning the radar alarm off leaves it shown.
        Assert.True(Hud.EnemyRadarAlarm.activeSelf);
    }

    [Fact]
    public void ReachedCheckpointsAndTargetsLeaveTheRadar()
    {
        var gsh = StartLevel();
        Engine.Step();
        var level = gsh.totalLevels[1].transform;
        // The list is held by reference, so the later counts see the removals made by reaching
        // each place.
        var targets = RadarSystem.runtime.Targets;
        Assert.Equal(3, targets.Count);

        MovePlayerTo(level.GetChild(4).GetChild(0));
        Assert.DoesNotContain(level.GetChild(4).GetChild(0).GetComponent<AdventureBehaviour>(), targets);
        Assert.Equal(2, targets.Count);

        MovePlayerTo(level.GetChild(4).GetChild(1));
        MovePlayerTo(level.GetChild(5));
        Assert.Empty(targets);
    }
}
