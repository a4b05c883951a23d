/*
 * Drives the LevelOne scene through the shared GameTest helpers and checks its gameplay rules. It
 * covers spawn timing and pattern picks, player movement and bounds, pickup effects on health,
 * coins, meter and food counts, the meter's drain and speed penalties, and the HUD and reward
 * payouts. It also covers power-ups, the umbrella skill, reviving, the tutorial, camera bounds and
 * the object pool. Most tests set PlayerPrefs before Load and then step the game with Wait or
 * Frame, so each assertion is tied to a point on the level's clock.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Food pickup names; the meal counters on PlayerInfo are checked against these four.
    /// </summary>
    static readonly string[] foods = { "watermelon", "chicken", "tomato", "eggplant" };

    /// <summary>
    /// Returns the first food name with a nonzero Count; LINQ First throws if none is present, so
    /// callers must wait until a food has spawned.
    /// </summary>
    static string Food() => foods.First(f => Count(f) > 0);

    [Fact]
    public void LevelSpawnsBurgersCoinsWaterFoodAndPatterns()
    {
        Load("LevelOne");
        // At 2.05 s one burger has dropped, together with one shadow.
        Wait(2.05f);
        Assert.Equal(1, Count("burger"));
        Assert.Equal(1, Count("shadow"));

        Wait(2f);
        Assert.Equal(1, Count("coin"));
        Assert.Equal(1, Count("fruit"));
        // At about 4 s a coin and a fruit are up but no food yet; one food appears by about 5 s.
        Assert.Equal(0, foods.Sum(Count));
        Wait(1f);
        Assert.Equal(1, foods.Sum(Count));

        // By about 31 s the spawner has picked a pattern in 1 to 3, and no shield appears because
        // none was bought.
        Wait(26f);
        Assert.InRange(Find<ObjectSpawner>().assignedPattern, 1, 3);
        Assert.Equal(0, Count("shieldPowerUp"));
    }

    [Fact]
    public void SpawnAndBossPatternsNeverRepeatTheLastOne()
    {
        Load("LevelOne");
        ObjectSpawner spawner = Find<ObjectSpawner>();
        // Runs the same check against the spawner and the boss, each through its own
        // getRandomAssignPattern.
        foreach (object picker in new object[] { spawner, spawner.boss.GetComponent<Boss>() })
        {
            // Sixty picks are enough to expect every pattern from 1 to 3 to show up.
            int[] picks = Enumerable.Range(0, 60).Select(_ => Call<int>(picker, "getRandomAssignPattern")).ToArray();
            Assert.Equal(new[] { 1, 2, 3 }, picks.Distinct().OrderBy(p => p));
            // Zipping the list with itself shifted by one pairs each pick with the one before it,
            // so no two picks in a row may match.
            Assert.All(picks.Skip(1).Zip(picks), pair => Assert.NotEqual(pair.First, pair.Second));
        }
    }

    [Fact]
    public void FingerMovesThePlayerAtItsSpeedWithinTheScreen()
    {
        Load("LevelOne");
        GameObject player = Active("Player");
        Animator animator = player.GetComponent<Animator>();
        Frame();
        // After one frame with no touch the animator rests in the idle state.
        Assert.True(animator.GetBool("isIdle"));

        // Holding at 100 for half a second moves the player to about x = -3.5 and sets the
        // left-run flag.
        Commands.Touch(100f);
        Wait(0.5f);
        Assert.InRange(player.transform.position.x, -3.51f, -3.49f);
        Assert.True(animator.GetBool("isRunLeft"));

        Commands.Release();
        Wait(0.05f);
        Assert.True(animator.GetBool("isIdle"));

        // A touch at 1000 held for 2 s must stop at the screen edge; the expected x evaluates to
        // 9/16*5 + 1.68 - 0.5 = 3.9925.
        Commands.Touch(1000f);
        Wait(2f);
        Assert.Equal(9f / 16f * 5f + 1.68f - 0.5f, player.transform.position.x, 4);
        Assert.True(animator.GetBool("isRunRight"));
    }

    [Fact]
    public void ContactsCostHeartsAndCountCoinsWaterAndFood()
    {
        PlayerPrefs.SetInt("MaxHeart", 3);
        Load("LevelOne");
        // By 6.05 s a burger, a coin, a fruit and a food are all on screen.
        Wait(6.05f);
        PlayerInfo info = Find<PlayerInfo>();
        GameObject burger = Active("burger");

        Commands.Hit("burger", "Player");
        Commands.Hit("coin", "Player");
        // The meter is read just before the fruit hit, so the +2 checked below comes from that hit
        // alone and not from drain.
        int meter = info.healthyMeter;
        Commands.Hit("fruit", "Player");
        Commands.Hit(Food(), "Player");

        Assert.Equal(2, info.health);
        Assert.False(burger.activeSelf);
        // Two smoke puffs are expected, one for the burger and one for the food.
        Assert.Equal(2, Count("smoke"));
        Assert.Equal(1, info.coinAmount);
        Assert.Equal(meter + 2, info.healthyMeter);
        Assert.Equal(1, Count("waterSplash"));
        Assert.Equal(1, info.watermelonCount + info.chickenCount + info.tomatoCount + info.eggplantCount);
        Assert.Contains("audio: burger", Printed);
    }

    [Fact]
    public void PlayerInfoKeepsHeartsMeterAndCoinsInBounds()
    {
        Load("LevelOne");
        Wait(3.05f);
        PlayerInfo info = Find<PlayerInfo>();

        Commands.Hit("fruit", "Player");
        Assert.Equal(100, info.healthyMeter);
        // Index 2 of powerUps is the health pickup, hit by that name below.
        Object.Instantiate(Find<ObjectSpawner>().powerUps[2], Vector3.zero, Quaternion.identity);
        Frame();
        Commands.Hit("healthPowerUp", "Player");
        Assert.Equal(1, info.health);

        // With the meter set to 1, it must still read 1 after 1.5 s, past the time a drain step
        // takes.
        info.healthyMeter = 1;
        Wait(1.5f);
        Assert.Equal(1, info.healthyMeter);
        info.setCoinAmount(-5);
        Assert.Equal(0, info.coinAmount);
    }

    [Fact]
    public void HealthyMeterDrainsAndTheBarFollows()
    {
        Load("LevelOne");
        // After 14.3 s the meter has drained from 100 to 90, so the bar fill is 0.9 and it stays
        // green.
        Wait(14.3f);

        Assert.Equal(90, Find<PlayerInfo>().healthyMeter);
        Image bar = Commands.Active<Image>("HealthyMeter");
        Assert.Equal(0.9f, bar.fillAmount, 4);
        Assert.Equal(Color.green, bar.color);
    }

    [Fact]
    public void LowMeterSlowsThePlayerUnlessAPowerUpIsOn()
    {
        Load("LevelOne");
        PlayerInfo info = Find<PlayerInfo>();
        Image bar = Commands.Active<Image>("HealthyMeter");

        // Sets the meter and steps frames until it moves off that value, so each check sees the
        // state just after one drain step.
        void DrainFrom(int meter)
        {
            info.healthyMeter = meter;
            while (info.healthyMeter == meter)
            {
                Frame();
            }
        }

        DrainFrom(61);
        // Draining from 61 gives a speed of 7 / 1.4 = 5 and a yellow bar; draining from 16 gives 7
        // / 2.3, about 3.04, and a red bar.
        Assert.Equal(7f / 1.4f, info.movementSpeed);
        Assert.Equal(Color.yellow, bar.color);
        DrainFrom(16);
        Assert.Equal(7f / 2.3f, info.movementSpeed);
        Assert.Equal(Color.red, bar.color);

        // While inPowerUP is true, the low meter does not override the boosted speed of 11.
        info.inPowerUP = true;
        info.movementSpeed = 11f;
        DrainFrom(40);
        Assert.Equal(11f, info.movementSpeed);
        info.inPowerUP = false;
        // Draining from 80 with no power-up brings speed back to the base 7.
        DrainFrom(80);
        Assert.Equal(7f, info.movementSpeed);
    }

    [Fact]
    public void HudShowsHeartsCoinsAndTime()
    {
        // Two max hearts and one burger hit should leave one full heart, one empty heart and a
        // third heart slot hidden.
        PlayerPrefs.SetInt("MaxHeart", 2);
        PlayerPrefs.SetInt("CoinAmount", 5);
        Load("LevelOne");
        Wait(2.05f);
        Commands.Hit("burger", "Player");
        Frame();

        Image[] hearts = Find<levelUIcontrol>().hearts;
        Assert.Equal(new[] { "fullHeart", "emptyHeart", "emptyHeart" }, hearts.Select(h => h.sprite.name));
        Assert.Equal(new[] { true, true, false }, hearts.Select(h => h.enabled));
        Assert.Equal("5", TextOf("Coins"));
        // The timer prints minutes:seconds with no zero padding, so 2 s reads "0:2".
        Assert.Equal("0:2", TextOf("Timer"));
    }

    [Fact]
    public void TimerShowsWholeSecondsUpTo59()
    {
        Load("LevelOne");
        // At 59.6 s whole seconds read 59; one second later the text rolls over to "1:0".
        Wait(59.6f);
        Assert.Equal("0:59", TextOf("Timer"));
        Wait(1f);
        Assert.Equal("1:0", TextOf("Timer"));
    }

    [Fact]
    public void EightFoodsPayTenCoinsWithTextAndParticles()
    {
        Load("LevelOne");
        Wait(0.1f);
        // Each 5 s wait lets a new food spawn before it is collected; eight foods in all trigger
        // the first reward.
        for (int i = 0; i < 8; i++)
        {
            Wait(5f);
            Commands.Hit(Food(), "Player");
        }
        Frame();

        ObjectSpawner spawner = Find<ObjectSpawner>();
        Assert.Equal(10, Find<PlayerInfo>().coinAmount);
        Assert.Equal("+10", TextOf("RewardText"));
        Assert.True(spawner.rewardParticle.activeSelf && spawner.iconParticle.activeSelf);
        // The reward sound plays once, even though the reward check runs every frame.
        Assert.Equal(1, Lines("audio: reward"));
    }

    [Fact]
    public void RewardTargetsDoubleAndPayoutsGrowByTen()
    {
        Load("LevelOne");
        PlayerInfo info = Find<PlayerInfo>();
        // Each total is set directly, followed by one frame so the reward check can run, and the
        // running coin total is recorded.
        int[] coins = new[] { 8, 12, 16, 32 }.Select(total =>
        {
            info.watermelonCount = total;
            Frame();
            return info.coinAmount;
        }).ToArray();

        // 8 pays 10, 12 pays nothing, 16 pays 20 and 32 pays 30, giving running totals of 10, 10,
        // 30 and 60.
        Assert.Equal(new[] { 10, 10, 30, 60 }, coins);
        Assert.Equal("+30", TextOf("RewardText"));
    }

    [Fact]
    public void BoughtShieldSpawnsAndGuardsThePlayerForTenSeconds()
    {
        PlayerPrefs.SetInt("Shield", 1);
        PlayerPrefs.SetInt("MaxHeart", 3);
        Load("LevelOne");
        // A bought shield spawns by 18.05 s, and the arrow indicator shows it.
        Wait(18.05f);
        Assert.Equal(1, Count("shieldPowerUp"));
        Assert.True(Find<ObjectSpawner>().arrowIndicator.activeSelf);

        Commands.Hit("shieldPowerUp", "Player");
        GameObject shield = Active("shield");
        Assert.Same(Active("Player").transform, shield.transform.parent);
        Assert.Equal(1, Count("shieldEffect"));
        Wait(1f);
        // One second after pickup, the shield has turned to about 50 degrees.
        Assert.InRange(shield.transform.rotation.eulerAngles.z, 49f, 51f);
        // A burger that hits the shield costs no heart.
        Commands.Hit("burger", "shield");
        Assert.Equal(3, Find<PlayerInfo>().health);

        Wait(9.05f);
        // Unity's GameObject bool conversion is false once the object is destroyed, so this checks
        // the shield is gone after ten seconds.
        Assert.False(shield);
        Assert.Equal(0, Count("shieldPowerUp"));
    }

    [Fact]
    public void PowerUpsComeBackEvery40To50Seconds()
    {
        PlayerPrefs.SetInt("Shield", 1);
        Load("LevelOne");
        // The first shield spawns by 18 s and the second between 57.9 and 68.1 s.
        Wait(57.9f);
        Assert.Equal(1, Count("shieldPowerUp"));
        Wait(10.2f);
        Assert.Equal(2, Count("shieldPowerUp"));
    }

    [Fact]
    public void SpeedLastsFifteenSecondsHealthGivesAHeartAndGroundedPickupsVanish()
    {
        PlayerPrefs.SetInt("MaxHeart", 3);
        Load("LevelOne");
        Wait(2.05f);
        ObjectSpawner spawner = Find<ObjectSpawner>();
        PlayerInfo info = Find<PlayerInfo>();
        foreach (GameObject pickup in spawner.powerUps)
        {
            Object.Instantiate(pickup, Vector3.zero, Quaternion.identity);
        }
        Frame();

        Commands.Hit("speedPowerUp", "Player");
        Assert.Equal(11f, info.movementSpeed);
        Commands.Hit("burger", "Player");
        Commands.Hit("healthPowerUp", "Player");
        Assert.Equal(3, info.health);
        // A pickup that lands on the terrain is expected to hide within about 3 s.
        Commands.Hit("shieldPowerUp", "Terrain");
        GameObject grounded = Active("shieldPowerUp");

        Wait(3.05f);
        Assert.False(grounded.activeSelf);
        Wait(12f);
        // After 15 s the speed boost ends, speed returns to 7 and inPowerUP clears.
        Assert.Equal(7f, info.movementSpeed);
        Assert.False(info.inPowerUP);
    }

    [Fact]
    public void UmbrellaTakesFiveHitsThenTheSkillCoolsDown()
    {
        PlayerPrefs.SetInt("MaxHeart", 3);
        Load("LevelOne");
        Wait(2.05f);
        Commands.Click("Skill");
        GameObject umbrella = Active("umbrella");
        Assert.Same(Active("Player").transform, umbrella.transform.parent);

        // Five burgers hit the umbrella 1.1 s apart, so about 5.5 s pass after the click.
        for (int i = 0; i < 5; i++)
        {
            Commands.Hit("burger", "umbrella");
            Wait(1.1f);
        }

        Button skill = Commands.Active<Button>("Skill");
        Assert.False(umbrella.activeSelf);
        Assert.Equal(3, Find<PlayerInfo>().health);
        Assert.False(skill.interactable);
        // After those 5.5 s the cooldown fill sits between 0.15 and 0.2; the button stays locked
        // at 29.5 s and unlocks by 31 s.
        Assert.InRange(Commands.Active<Image>("Cooldown").fillAmount, 0.15f, 0.2f);
        Wait(24f);
        Assert.False(skill.interactable);
        Wait(1.5f);
        Assert.True(skill.interactable);
        Assert.Equal(0f, Commands.Active<Image>("Cooldown").fillAmount);
    }

    [Fact]
    public void RevivePausesThenCoinsDoubleThePriceAdsReviveAndBackSaves()
    {
        PlayerPrefs.SetInt("CoinAmount", 30);
        Load("LevelOne");
        Wait(2.05f);
        PlayerInfo info = Find<PlayerInfo>();

        // With one heart, a burger hit opens the revive offer and sets timeScale to 0.
        Commands.Hit("burger", "Player");
        Frame();
        Assert.Equal(0f, Time.timeScale);
        // With 30 coins the first revive costs 25, so paying leaves 5 coins and one heart.
        Assert.Equal(new[] { "30", "25" }, new[] { TextOf("ReviveCoins"), TextOf("RevivePrice") });
        Commands.Click("Coin");
        Assert.Equal((1f, 5, 1), (Time.timeScale, info.coinAmount, info.health));

        Wait(1.1f);
        Commands.Hit("burger", "Player");
        Frame();
        // The second revive costs 50, double the first; 5 coins cannot pay, so the game stays
        // paused until the ad revive.
        Assert.Equal("50", TextOf("RevivePrice"));
        Commands.Click("Coin");
        Assert.Equal(0f, Time.timeScale);
        Commands.Click("Ads");
        Assert.Equal((1f, 5, 1), (Time.timeScale, info.coinAmount, info.health));
        Assert.Contains("ad: rewardedVideo shown", Printed);

        Wait(1.1f);
        Commands.Hit("burger", "Player");
        Frame();
        // The timer text is read before Back so it can be compared with the saved score.
        string time = TextOf("Timer");
        Commands.Click("Back");
        Frame();
        // Back loads GameOver1 and saves both the coins and the time.
        Assert.Equal("GameOver1", SceneManager.GetActiveScene().name);
        Assert.Equal(5, PlayerPrefs.GetInt("CoinAmount"));
        Assert.Equal(time, PlayerPrefs.GetString("score"));
    }

    [Fact]
    public void TutorialShowsTwoLinesOnceAndBackSavesThatItWasSeen()
    {
        Load("LevelOne");
        Wait(1f);
        // The first tutorial line shows at 1 s and the second by 9 s; by about 15 s the dialogue
        // is hidden.
        Assert.StartsWith("Hey Doc!", TextOf("TutorialText"));
        Wait(8f);
        Assert.StartsWith("Collide with water", TextOf("TutorialText"));
        Wait(6.2f);
        Assert.False(Find<ObjectSpawner>().dialouge.activeSelf);

        Wait(1f);
        Commands.Hit("burger", "Player");
        Frame();
        Commands.Click("Back");
        // Back saves the tutorial flag, so a fresh LevelOne load shows no dialogue.
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
        Load("LevelOne");
        Wait(1f);
        Assert.False(Find<ObjectSpawner>().dialouge.activeSelf);
    }

    [Fact]
    public void CameraFollowsThePlayerWithinItsBounds()
    {
        Load("LevelOne");
        Transform player = Active("Player").transform;
        Transform camera = Active("Main Camera").transform;

        player.position = new Vector3(3f, -3.5f, 0f);
        Frame();
        // The camera follows the player's x but is held at 1.68 when the player is at x = 3.
        Assert.Equal(1.68f, camera.position.x);
        player.position = new Vector3(-1f, -3.5f, 0f);
        Frame();
        Assert.Equal(-1f, camera.position.x);
    }

    [Fact]
    public void PoolHandsOutPrewarmedObjectsInRotationAndWarnsOnUnknownTags()
    {
        Load("LevelOne");
        ObjectPooler pooler = ObjectPooler.Instance;
        Assert.All(pooler.poolDictionary["tankBullet"], shell => Assert.False(shell.activeSelf));

        // Four spawns hand back three distinct shells, and the fourth is the first again, so the
        // pool reuses its objects in order.
        GameObject[] shells = Enumerable.Range(0, 4).Select(_ => pooler.spawnFromPool("tankBullet", Vector3.zero, Quaternion.identity)).ToArray();
        Assert.Equal(3, shells.Distinct().Count());
        Assert.Same(shells[0], shells[3]);

        // An unknown tag returns null and prints the missing-pool message.
        Assert.Null(pooler.spawnFromPool("rocket", Vector3.zero, Quaternion.identity));
        Assert.Contains("Pool with tag rocketdoesn't exist.", Printed);
    }

    [Fact]
    public void SmokeHidesAfterItsLifetimeAndShadowsGrowThenHide()
    {
        Load("LevelOne");
        Wait(2.05f);
        GameObject shadow = Active("shadow");
        Commands.Hit("burger", "Terrain");
        GameObject smoke = Active("smoke");

        // The smoke is still active at 0.4 s and hidden by 0.55 s; the shadow has grown to a scale
        // of 0.4.
        Wait(0.4f);
        Assert.True(smoke.activeSelf);
        Assert.Equal(0.4f, shadow.transform.localScale.x, 4);
        Wait(0.15f);
        Assert.False(smoke.activeSelf);
        Wait(1.25f);
        Assert.False(shadow.activeSelf);
    }
}
