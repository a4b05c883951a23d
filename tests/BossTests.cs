/*
 * Plays LevelOne through the GameTest helpers to check the boss fight: the blinking warning before
 * the boss appears, the attack that each switchState value forces, the tanks whose shells hurt the
 * boss, and what its defeat leaves behind. Each test first waits a set number of scene seconds so
 * the spawner has reached a known point. It then brings objects together, by name with
 * Commands.Hit or by object with Host.Touch, and steps single frames with Frame. That way each
 * effect is checked before the next one begins.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : GameTest
{
    [Fact]
    public void BossComesAfterAWarningSwitchesAndFallsToFiveShells()
    {
        // Saved before Load, so the value is already there when the scene starts. The check after
        // the boss's hit expects 2 hearts, one below this.
        PlayerPrefs.SetInt("MaxHeart", 3);
        Load("LevelOne");
        ObjectSpawner spawner = Find<ObjectSpawner>();
        Wait(70.1f);
        Text warning = Commands.Active<Text>("WarningText");
        // Five samples 0.3 s apart cover 1.5 s. At least one must find the text enabled and one
        // disabled, which proves it blinks rather than staying on or off.
        bool[] blinks = Enumerable.Range(0, 5).Select(_ =>
        {
            Wait(0.3f);
            return warning.enabled;
        }).ToArray();
        Assert.Contains(true, blinks);
        Assert.Contains(false, blinks);
        Assert.False(spawner.boss.activeSelf);

        // This brings the clock to 73.3 s (70.1 + 5 × 0.3 + 1.7), by which the boss must be up
        // with a full bar.
        Wait(1.7f);
        Boss boss = Find<Boss>();
        Image fill = Commands.Active<Image>("BossHealthFill");
        Assert.Equal(1f, fill.fillAmount);
        Commands.Hit("Boss", "Player");
        Assert.Equal(2, Find<PlayerInfo>().health);

        // The 3.3 s pause, and then 8 s before each later shell, let the next tank appear. The
        // first shell waits 0 s because this pause already covered it.
        Wait(3.3f);
        for (int shell = 0; shell < 5; shell++)
        {
            Wait(shell > 0 ? 8f : 0f);
            // Before the fifth shell, every coin is taken one hit per loop until Count reaches 0.
            // That way the coin range checked after the boss falls counts only coins that appear
            // from then on.
            while (shell == 4 && Count("coin") > 0)
            {
                Commands.Hit("coin", "Player");
            }
            // Each shell follows one order: the tank lands, the player touches it, a frame lets it
            // fire, the shell hits the boss, and a frame lets the bar update.
            Commands.Hit("tank", "Terrain");
            Commands.Hit("tank", "Player");
            Frame();
            Commands.Hit("tankBullet", "Boss");
            Frame();
            // Each shell takes a fifth of the bar: 0.8 after shell 0, down to 0.8 - 4 × 0.2 = 0
            // after shell 4. The comparison uses 4 decimals to absorb float rounding.
            Assert.Equal(0.8f - shell * 0.2f, fill.fillAmount, 4);
        }
        Wait(0.05f);

        Assert.False(boss.gameObject.activeSelf);
        Assert.NotEqual(1, boss.switchState);
        Assert.Equal(1, Count("bloodSplash"));
        Assert.InRange(Count("coin"), 10, 19);
        Assert.InRange(spawner.bossTimer, 119.9f, 120f);
    }

    [Fact]
    public void BossJumpsTowardThePlayerAndFiresFansAndASweep()
    {
        Load("LevelOne");
        Wait(73.2f);
        Boss boss = Find<Boss>();

        // Setting switchState and running one frame is how each attack is forced here. The state
        // machine must show the matching state after that frame.
        boss.switchState = 2;
        Frame();
        Assert.IsType<FireState>(boss.stateMachine.currentState);
        // Count gives how many bossBullet clones exist at each check: 9 at this point, 20 after
        // 0.5 s more, and 24 after the sweep.
        Wait(3.55f);
        Assert.Equal(9, Count("bossBullet"));
        Wait(0.5f);
        Assert.Equal(20, Count("bossBullet"));
        Assert.All(Object.FindObjectsOfType<Rigidbody2D>().Where(b => b.name == "bossBullet(Clone)"), b => Assert.Equal(8f, b.velocity.magnitude, 3));

        boss.switchState = 3;
        Frame();
        Assert.IsType<FireState2>(boss.stateMachine.currentState);
        Wait(1.45f);
        Assert.Equal(24, Count("bossBullet"));
        Assert.Equal(Active("BossSpawnPoint").transform.position, boss.transform.position);

        boss.switchState = 1;
        // The player is moved to x = 2 before the jump state starts. Eleven seconds later the
        // boss's x must match 2 to 4 decimals, showing it moved toward the player.
        Active("Player").transform.position = new Vector3(2f, -3.5f, 0f);
        Frame();
        Assert.Equal(0.5f, boss.GetComponent<Rigidbody2D>().gravityScale);
        Wait(11f);
        Assert.Equal(2f, boss.transform.position.x, 4);
    }

    [Fact]
    public void TouchedLandedTankFiresAtTheBossThenExplodesAndAMissedShellLeavesTheScreen()
    {
        Load("LevelOne");
        Wait(76.6f);
        GameObject tank = Active("tank");
        Vector3 boss = Active("Boss").transform.position;

        Commands.Hit("tank", "Terrain");
        Commands.Hit("tank", "Player");
        Frame();
        // The shell's position is taken one frame after it fires, so the check 0.1 s later can
        // show it closing on the boss position saved before the hit.
        Transform shell = Active("tankBullet").transform;
        Vector3 start = shell.position;
        Assert.Contains("audio: tank", Printed);
        Assert.Equal(1, Count("turrentEffect"));

        Wait(0.1f);
        Assert.True((boss - shell.position).magnitude < (boss - start).magnitude);
        Assert.False(tank.activeSelf);
        Assert.Equal(1, Count("tankExplode"));

        // The shell's first child must be active while the shell flies. It must be inactive once
        // the shell has been switched off 2 s later.
        GameObject trail = shell.GetChild(0).gameObject;
        Assert.True(trail.activeInHierarchy);
        Wait(2f);
        Assert.False(shell.gameObject.activeSelf);
        Assert.False(trail.activeInHierarchy);
    }

    [Fact]
    public void TankExplodesAfterThreeSecondsUntouchedOrAtOnceWithoutBoss()
    {
        Load("LevelOne");
        Wait(76.6f);
        GameObject tank = Active("tank");
        Commands.Hit("tank", "Terrain");
        // Untouched, a landed tank must still be active at 2.9 s and gone by 3.1 s, without
        // firing.
        Wait(2.9f);
        Assert.True(tank.activeSelf);
        Wait(0.2f);
        Assert.False(tank.activeSelf);
        Assert.Equal(0, Count("tankBullet"));

        Wait(5f);
        tank = Active("tank");
        // Five seconds on, another tank exists. With the boss's health at 0, that tank must go
        // within 0.05 s without being touched.
        Find<Boss>().bossHealth = 0;
        Wait(0.05f);
        Assert.False(tank.activeSelf);
        Assert.Equal(1, Count("tankExplode"));
    }

    [Fact]
    public void EachTurretFiresForItsOwnTankAndTwoShellsAtOnceFinishTheBoss()
    {
        Load("LevelOne");
        Wait(84.6f);
        tankCollisonCheck[] tanks = Object.FindObjectsOfType<tankCollisonCheck>();
        Assert.Equal(2, tanks.Length);

        // Host.Touch takes the objects themselves, because Commands.Hit takes names and could not
        // tell the two tanks apart.
        Host.Touch(tanks[1].gameObject, Active("Terrain"));
        Host.Touch(tanks[1].gameObject, Active("Player"));
        Frame();

        // The shell must start at the second tank's first grandchild, which shows that this tank's
        // own turret fired.
        Assert.Equal(tanks[1].transform.GetChild(0).GetChild(0).position, Active("tankBullet").transform.position);
        Assert.Equal(1, Count("tankBullet"));

        Host.Touch(tanks[0].gameObject, Active("Terrain"));
        Host.Touch(tanks[0].gameObject, Active("Player"));
        Frame();
        Boss boss = Find<Boss>();
        // With 1 health left, two shells landing before the next frame must still finish the boss.
        boss.bossHealth = 1;
        Commands.Hit("tankBullet", "Boss");
        Commands.Hit("tankBullet", "Boss");
        Wait(0.05f);
        Assert.False(boss.gameObject.activeSelf);
    }

    [Fact]
    public void MeterDrainsFasterAfterTwoMinutesOnceTheBossIsBeaten()
    {
        Load("LevelOne");
        Wait(73.2f);
        Find<Boss>().bossHealth = 0;
        // Forty-eight seconds after 73.2 s, the clock passes 120 s with the boss already beaten.
        Wait(48f);
        PlayerInfo info = Find<PlayerInfo>();
        int meter = info.healthyMeter;
        // Frames are stepped until the meter changes, so the timing below starts right after a
        // drain.
        while (info.healthyMeter == meter)
        {
            Frame();
        }
        info.healthyMeter = 100;
        Wait(9.95f);
        // From 100, nine drops in 9.95 s, about one a second, must leave 91.
        Assert.Equal(91, info.healthyMeter);
    }
}
