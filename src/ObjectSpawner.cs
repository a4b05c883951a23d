/*
 * Runs one game session. Each frame it counts down a set of timers, and when one expires it places
 * pooled burgers, food, fruit, coins or tanks in a random lane, with a matching shadow. After
 * bossTimer runs out, a warning shows, the boss replaces normal spawning, and the boss's death
 * pays coins and restarts the timers. It also keeps the food and reward UI current, slows the
 * player as the healthy meter falls, and runs a timed tutorial. At zero health it pauses time and
 * offers a revive by ad or coins, or a return that saves progress to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ObjectSpawner : MonoBehaviour
{
    public Transform[] spawnPoints;
    public Transform[] shadowSpawnPoints;
    public GameObject[] powerUps;
    public GameObject powerupsEffect;

    private ObjectPooler objectPooler;
    private levelUIcontrol levelUI;
    public GameObject panel;
    public Text coinText;
    public Text payAmountText;
    public Text watermelonText;
    public Text chickenText;
    public Text tomatoText;
    public Text eggplantText;
    public Text totalFoodText;
    public Text rewardText;
    public GameObject rewardTextObject;
    public GameObject rewardParticle;
    public GameObject iconParticle;

    private int tutorialOn;
    private int bossTutorialOn;
    public GameObject dialouge;
    public Text tutorialText;
    /// <summary>
    /// Counts down from 15: the first hint shows above 7, the second from 7 to 0, then the tutorial
    /// ends.
    /// </summary>
    private float tutorialCounter = 15f;

    private PlayerInfo playerInfo;
    private int healthyMeterAmount;

    /// <summary>
    /// Seconds between healthy-meter ticks; the reload value drops to 1.0 after two minutes.
    /// </summary>
    private float healthyMeterCounter=1.4f;
    private float maxHealthyMeterCounter = 1.4f;
    private float startTime;
    private float t;
    public int minutes;

    private float continuePatternCounter = 2f;
    /// <summary>
    /// First pattern choice comes after 30 s; until then assignedPattern stays 0 and no pattern
    /// spawns.
    /// </summary>
    private float assignPatternCounter = 30f;
    private float assignPatternCooldown = 2f;
    private float coinCounter = 4f;
    /// <summary>
    /// First power-up after 18 s, later ones every 40 to 50 s.
    /// </summary>
    private float powerUpsCounter = 18f;

    /// <summary>
    /// The max and min fields are the values a counter reloads with, or the bounds of its random
    /// reload; checkTime lowers several of them.
    /// </summary>
    private float maxContinueCounter = 1f;
    private float minAssignCounter = 20f;
    private float maxAssignCounter = 35f;
    private float maxAssignPatternCooldown = 1.5f;
    private float maxCoinCounter = 4f;
    private float minPowerUpsCounter = 40f;
    private float maxPowerUpsCounter = 50f;

    private float foodCounter=5f;
    private float maxFoodCounter=5f;
    public int totalFoodCount;
    public int rewardTarget;
    private int rewardCount=0;
    private bool giveReward=false;

    private float fruitCounter=3f;
    private float maxFruitCounter=3f;
    private bool extraFruit=false;
    /// <summary>
    /// Starts at 0, so the first extra fruit falls on the first frame that extraFruit is on.
    /// </summary>
    private float extraFruitCounter;

    private int powerUpsRange;
    /// <summary>
    /// Number of owned power-ups, counted by checkPowerUP; at 0 no power-up is ever spawned.
    /// </summary>
    private int powerUpsAvailable=0;
    public float gravityEffect;
    public int assignedPattern;
    public int previousAssignedPattern;
    /// <summary>
    /// Index of the last lane; the multi-lane patterns use it to keep within spawnPoints.
    /// </summary>
    private int maxSpawn;
    public float offset;

    public GameObject boss;
    private Boss bossScript;
    public GameObject warningText;
    public float warningTimer;
    public float bossTimer;
    public bool bossActive;
    private bool bossAlive;
    private bool bossDontRepeat;

    /// <summary>
    /// Price of a coin revive; it doubles after each one.
    /// </summary>
    private int payAmount=25;
    
    public GameObject arrowIndicator;

    /// <summary>
    /// Counts down only while the boss is in the hierarchy, so the first tank comes 3 s after the
    /// boss appears and later ones every 8 s.
    /// </summary>
    public float tankTimer = 3f;
    public float maxTankTimer = 8f;

    // Start is called before the first frame update
    void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID");
        Time.timeScale = 1f;
        // With 5 spawn points this is 4.
        maxSpawn = spawnPoints.Length - 1;
        startTime = Time.time;
        totalFoodCount = 0;
        rewardTarget = 8;
        gravityEffect = 0.3f;
        assignedPattern = 0;
        previousAssignedPattern = 0;
        // PlayerPrefs returns 0 for an unset key, so a first run shows the tutorial.
        tutorialOn=PlayerPrefs.GetInt("tutorial");
        offset = 0.8f;
        // Fetched here, after ObjectPooler's Awake has set Instance; the pools themselves are
        // built in ObjectPooler.Start, which runs first because of its execution order.
        objectPooler = ObjectPooler.Instance;
        playerInfo = FindObjectOfType<PlayerInfo>();
        healthyMeterAmount=playerInfo.getHealthyMeter();
        levelUI = FindObjectOfType<levelUIcontrol>();
        warningTimer = 3f;
        bossTimer = 70f;
        bossScript = FindObjectOfType<Boss>();
        boss.SetActive(false);
        warningText.SetActive(false);
        arrowIndicator.SetActive(false);
        dialouge.SetActive(false);

        checkPowerUP();
    }

    // Update is called once per frame
    void Update()
    {
        // All timers run down every frame, boss fight included, so any that expire during the
        // fight each fire once on the first frame after it.
        continuePatternCounter -= Time.deltaTime;
        assignPatternCounter -= Time.deltaTime;
        assignPatternCooldown -= Time.deltaTime;
        coinCounter -= Time.deltaTime;
        powerUpsCounter -= Time.deltaTime;
        healthyMeterCounter -= Time.deltaTime;
        fruitCounter -= Time.deltaTime;
        foodCounter -= Time.deltaTime;
        bossTimer -= Time.deltaTime;
        checkTime();
        tutorialCheck();
        checkFoodText();
        checkReward();

        // Normal spawns, pattern spawns, power-ups and healthy-meter ticks all pause while
        // bossActive is true.
        if (bossActive == false)
        {
            if (continuePatternCounter <=0)
            {
                spawnBurger();
                continuePatternCounter = maxContinueCounter;
            }
            if (coinCounter<=0)
            {
                spawnCoin();
                coinCounter = maxCoinCounter;
            }
            if (foodCounter <= 0)
            {
                spawnFood();
                foodCounter = maxFoodCounter;
            }
            if (fruitCounter <= 0)
            {
                spawnFruit();
                fruitCounter = maxFruitCounter;
            }
            if (extraFruit)
            {
                extraFruitCounter -= Time.deltaTime;
                if(extraFruitCounter <= 0)
                {
                    spawnFruit();
                    // Repeats 0.3 s sooner than regular fruit, e.g. 2 - 0.3 = 1.7 s once two
                    // minutes have passed.
                    extraFruitCounter = maxFruitCounter-0.3f;
                }
            }
            if (assignPatternCounter <= 0)
            {
                assignedPattern = getRandomAssignPattern();
                assignPatternCounter = Random.Range(minAssignCounter,maxAssignCounter);
            }
            // Pattern 0, before the first assignment, spawns nothing but still reloads the
            // cooldown.
            if (assignPatternCooldown <= 0)
            {
                if (assignedPattern == 1)
                {
                    spawnBurger1();
                }
                else if (assignedPattern == 2)
                {
                    spawnBurger2();
                }
                else if (assignedPattern == 3)
                {
                    spawnBurger3();
                }
                assignPatternCooldown = maxAssignPatternCooldown;
            }
            if (powerUpsCounter <= 0 && powerUpsAvailable>0)
            {
                // The int overload excludes the max, so with 2 owned power-ups the index is 0 or
                // 1.
                powerUpsRange = Random.Range(0, powerUpsAvailable);
                spawnPowerUps(powerUpsRange);
                powerUpsCounter = Random.Range(minPowerUpsCounter,maxPowerUpsCounter);
            }
            if (healthyMeterCounter <= 0)
            {
                playerInfo.setHealthyMeter(-1);
                healthyMeter();
                healthyMeterCounter = maxHealthyMeterCounter;
            }
        }

        // Once bossTimer is spent, the warning is shown every frame until warningTimer reaches
        // zero; that frame hides it again and starts the boss phase.
        if (bossTimer <= 0)
        {
            warningTimer -= Time.deltaTime;
            warningText.SetActive(true);
            if (warningTimer <= 0)
            {
                warningText.SetActive(false);
                bossActive = true;
            }
        }
        // bossAlive stops the boss from being re-enabled every frame of the phase.
        if (bossActive == true && bossAlive == false)
        {
            boss.gameObject.SetActive(true);
            bossAlive = true;
        }
        
        if (boss.gameObject.activeInHierarchy == true)
        {
            tankTimer -= Time.deltaTime;

            bossScript = boss.GetComponent<Boss>();
            // On death: play the sound and blood effect, drop coins, hide the boss and clear its
            // death flag so the next fight starts fresh. Then reset the timers so the next warning
            // comes 120 s later.
            if (bossScript.getBossDied() == true)
            {
                FindObjectOfType<AudioManager>().Play("burger");
                objectPooler.spawnFromPool("bloodSplash", boss.transform.position, Quaternion.identity);
                spawnBossCoin();
                boss.SetActive(false);
                bossScript.setBossDied(false);
                bossAlive = false;
                bossActive = false;
                tankTimer = 3f;
                warningTimer = 3f;
                bossTimer = 120f;
            }
        }

        // Outside a fight tankTimer sits at 3 and does not count, so tanks come only during the
        // boss phase.
        if (tankTimer <= 0)
        {
            tankTimer = maxTankTimer;
            spawnTank();
        }

        // With timeScale at 0, deltaTime is 0 and the timers freeze, but Update still runs, so
        // this block repeats each frame and keeps the coin text current.
        if (playerInfo.getPlayerHealth() <= 0)
        {
            dialouge.SetActive(false);
            panel.SetActive(true);
            coinText.text = playerInfo.getCoinAmount().ToString();
            payAmountText.text = payAmount.ToString();
            Time.timeScale = 0f;
        }

    }

    /// <summary>
    /// The int Random.Range excludes its max, so spawnRange is a valid index, and the loop acts
    /// only at that index. shadowSpawnPoints needs at least as many entries as spawnPoints, because
    /// the same index is used for both.
    /// </summary>
    private void spawnBurger()
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i=0;i< spawnPoints.Length;i++)
        {
            if (spawnRange == i)
            {
                objectPooler.spawnFromPool("burger", spawnPoints[i].position, Quaternion.identity);
                objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i].position, Quaternion.identity);
            }
        }
    }

    private void spawnBurger1()
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (spawnRange == i)
            {
                objectPooler.spawnFromPool("bigBurger", spawnPoints[i].position, Quaternion.identity);
                objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i].position, Quaternion.identity);
            }
        }
    }

    private void spawnBurger2()
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (spawnRange == i)
            {
                objectPooler.spawnFromPool("burger", spawnPoints[i].position, Quaternion.identity);
                objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i].position, Quaternion.identity);
                // A row of up to three burgers going right from the chosen lane, cut off at the
                // edge. With 5 lanes, maxSpawn is 4: lanes 0 to 2 get three burgers, lane 3 gets
                // two, and lane 4 gets one.
                if (i <= maxSpawn-2)
                {
                    objectPooler.spawnFromPool("burger", spawnPoints[i + 1].position, Quaternion.identity);
                    objectPooler.spawnFromPool("burger", spawnPoints[i + 2].position, Quaternion.identity);
                    objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i + 1].position, Quaternion.identity);
                    objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i + 2].position, Quaternion.identity);
                }
                else if (i== maxSpawn-1)
                {
                    objectPooler.spawnFromPool("burger", spawnPoints[i + 1].position, Quaternion.identity);
                    objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i + 1].position, Quaternion.identity);
                }
            }
        }
    }

    private void spawnBurger3()
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (spawnRange == i)
            {
                objectPooler.spawnFromPool("burger", spawnPoints[i].position, Quaternion.identity);
                objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i].position, Quaternion.identity);
                // Adds a second burger in the next lane to the right, raised by offset, with its
                // shadow left at normal height; on the last lane only one burger spawns.
                if (i != maxSpawn)
                {
                    Vector3 pos=spawnPoints[i+1].position;
                    pos.y += offset;
                    objectPooler.spawnFromPool("burger", pos, Quaternion.identity);
                    objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i + 1].position, Quaternion.identity);
                }
            }
        }
    }

    private void spawnCoin()
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (spawnRange == i)
            {
                objectPooler.spawnFromPool("coin", spawnPoints[i].position, Quaternion.identity);
            }
        }
    }

    private void spawnBossCoin()
    {
        // Spawns 10 to 19 coins, each in its own random lane, so lanes can repeat. If the coin
        // pool holds fewer copies, the earliest coins of the burst are moved again.
        int coinAmount = Random.Range(10, 20);
        for (int i=0;i < coinAmount; i++)
        {
            int spawnRange = Random.Range(0, spawnPoints.Length);
            for (int j = 0; j < spawnPoints.Length; j++)
            {
                if (spawnRange == j)
                {
                    objectPooler.spawnFromPool("coin", spawnPoints[j].position, Quaternion.identity);
                }
            }
        }
    }

    private void spawnPowerUps(int counter)
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (spawnRange == i)
            {
                // Power-ups are created with Instantiate, not taken from a pool, and the arrow
                // indicator is shown with each one.
                Instantiate(powerUps[counter], spawnPoints[i].position, Quaternion.identity);
                arrowIndicator.SetActive(true);
            }
        }
    }

    private void spawnFood()
    {
        // Yields 1 to 4, one value per food type, so every branch can be reached.
        int foodRange = Random.Range(1, 5);
        if (foodRange==1)
        {
            spawnWatermelon();
        }
        else if (foodRange == 2)
        {
            spawnChicken();
        }
        else if (foodRange == 3)
        {
            spawnTomato();
        }
        else if (foodRange == 4)
        {
            spawnEggplant();
        }
    }

    private void spawnWatermelon()
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (spawnRange == i)
            {
                objectPooler.spawnFromPool("watermelon", spawnPoints[i].position, Quaternion.identity);
                objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i].position, Quaternion.identity);
            }
        }
    }

    private void spawnChicken()
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (spawnRange == i)
            {
                objectPooler.spawnFromPool("chicken", spawnPoints[i].position, Quaternion.identity);
                objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i].position, Quaternion.identity);
            }
        }
    }

    private void spawnTomato()
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (spawnRange == i)
            {
                objectPooler.spawnFromPool("tomato", spawnPoints[i].position, Quaternion.identity);
                objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i].position, Quaternion.identity);
            }
        }
    }

    private void spawnEggplant()
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (spawnRange == i)
            {
                objectPooler.spawnFromPool("eggplant", spawnPoints[i].position, Quaternion.identity);
                objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i].position, Quaternion.identity);
            }
        }
    }

    private void checkFoodText()
    {
        watermelonText.text = playerInfo.getWatermelonCount().ToString();
        chickenText.text = playerInfo.getChickenCount().ToString();
        tomatoText.text = playerInfo.getTomatoCount().ToString();
        eggplantText.text = playerInfo.getEggplantCount().ToString();
    }

    private void checkReward()
    {
        // Recomputed each frame from PlayerInfo's counts, so the total is never stored separately.
        totalFoodCount= playerInfo.getWatermelonCount() + playerInfo.getChickenCount() + playerInfo.getTomatoCount() + playerInfo.getEggplantCount();
        totalFoodText.text = totalFoodCount.ToString();
        if (totalFoodCount == rewardTarget)
        {
            Debug.Log("REACH TARGET");
            // The target doubles (8, 16, 32 and so on), and rewardCount grows by one each time.
            // The first reward is 10 coins at 8 foods, and the second is 20 at 16.
            rewardTarget += rewardTarget;
            giveReward = true;
            rewardCount++;
        }
        if (giveReward == true)
        {
            Debug.Log("GIVE REWARD");
            int rewardAmount = rewardCount*10;
            rewardParticle.SetActive(true);
            iconParticle.SetActive(true);
            rewardTextObject.SetActive(true);
            rewardText.text = "+"+rewardAmount.ToString();
            FindObjectOfType<AudioManager>().Play("reward");
            playerInfo.setCoinAmount(rewardAmount);
            // Cleared at once, so each reached target pays out in a single frame.
            giveReward = false;
        }
    }

    /// <summary>
    /// Picks 1 to 3 and rerolls until the pick differs from the last one; previousAssignedPattern
    /// starts at 0, so the first pick can be any of the three.
    /// </summary>
    private int getRandomAssignPattern()
    {
        int assignPatternNum = Random.Range(1, 4);
        while (assignPatternNum== previousAssignedPattern)
        {
            assignPatternNum = Random.Range(1, 4);
        }

        previousAssignedPattern = assignPatternNum;
        return assignPatternNum;
    }

    private void spawnFruit()
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (spawnRange == i)
            {
                objectPooler.spawnFromPool("fruit", spawnPoints[i].position, Quaternion.identity);
                objectPooler.spawnFromPool("shadow", shadowSpawnPoints[i].position, Quaternion.identity);
            }
        }
    }

    private void spawnTank()
    {
        int spawnRange = Random.Range(0, spawnPoints.Length);
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (spawnRange == i)
            {
                objectPooler.spawnFromPool("tank", spawnPoints[i].position, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Sets the player's speed from the meter. Above 60 the original speed is used, from 16 to 60
    /// it is divided by 1.4, and at 15 or below by 2.3. An original speed of 7 gives 7, 5 or about
    /// 3.04.
    /// </summary>
    void healthyMeter()
    {
        float tempSpeed = playerInfo.getOriSpeed();
        // While a power-up is active, the current speed is left in place.
        if (playerInfo.getInPowerUP()==false)
        {
            if (playerInfo.getHealthyMeter() > 60)
            {
                playerInfo.setPlayerMovementSpeed(tempSpeed);
            }
            else if (playerInfo.getHealthyMeter() <= 60 && playerInfo.getHealthyMeter() > 15)
            {
                tempSpeed = tempSpeed / 1.4f;
                playerInfo.setPlayerMovementSpeed(tempSpeed);
            }
            else if (playerInfo.getHealthyMeter() <= 15)
            {
                tempSpeed = tempSpeed / 2.3f;
                playerInfo.setPlayerMovementSpeed(tempSpeed);
            }
        }
    }

    private void checkTime()
    {
        t = Time.time - startTime;
        // Whole minutes since Start; from 2 on, every call applies the faster rates and turns on
        // extra fruit.
        minutes = (int)(t / 60);
        if (minutes >= 2)
        {
            maxContinueCounter = 0.8f;
            maxAssignPatternCooldown = 1.2f;
            maxHealthyMeterCounter = 1.0f;
            maxFruitCounter = 2f;
            extraFruit = true;
        }
    }

    /// <summary>
    /// Each owned upgrade adds one, so powerUpsAvailable is 0 to 3. The shop enables Speed only
    /// after Shield and Health only after both, so the owned set is a leading run in that order.
    /// </summary>
    void checkPowerUP()
    {
        if (PlayerPrefs.GetInt("Shield")==1)
        {
            powerUpsAvailable++;
        }
        if (PlayerPrefs.GetInt("Speed")==1)
        {
            powerUpsAvailable++;
        }
        if (PlayerPrefs.GetInt("Health") == 1)
        {
            powerUpsAvailable++;
        }
    }

    void tutorialCheck()
    {
        if (tutorialOn==0)
        {
            tutorialCounter -= Time.deltaTime;
            dialouge.SetActive(true);
            // Each call sets the dialogue active again, until the counter drops below 0, which
            // ends the tutorial and hides it.
            if (tutorialCounter <= 15f && tutorialCounter > 7f)
            {
                tutorialText.text = "Hey Doc! Please Tap Left or Right of the screen to move";
            }
            else if (tutorialCounter <= 7f && tutorialCounter >= 0f)
            {
                tutorialText.text = "Collide with water to stay hydrated and healthy";
            }
            else if (tutorialCounter < 0f)
            {
                tutorialOn = 1;
                dialouge.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the rewarded video only if it is ready; Revive runs as its result callback.
    /// </summary>
    public void AdsButton()
    {
        FindObjectOfType<AudioManager>().Play("button");
        ShowOptions options = new ShowOptions();
        options.resultCallback = Revive;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
        }    
    }

    void Revive(ShowResult result)
    {
        // Only a fully watched ad revives; a skipped or failed result leaves the panel up and time
        // paused.
        if (result == ShowResult.Finished)
        {
            panel.SetActive(false);
            playerInfo.setPlayerHealth(-1);
            Time.timeScale = 1f;
        }
    }

    public void coinButton()
    {
        FindObjectOfType<AudioManager>().Play("button");
        // Below the price nothing happens; a paid revive doubles the price, so 25, then 50, then
        // 100.
        if (playerInfo.getCoinAmount() >= payAmount)
        {
            playerInfo.setCoinAmount(-payAmount);
            payAmount += payAmount;
            panel.SetActive(false);
            playerInfo.setPlayerHealth(-1);
            Time.timeScale = 1f;
        }
    }
    /// <summary>
    /// Saves coins, the score text from levelUI and the tutorial flag. It also resets timeScale,
    /// which is global and would otherwise stay at 0 in the next scene.
    /// </summary>
    public void backButton()
    {
        FindObjectOfType<AudioManager>().Play("button");
        panel.SetActive(false);
        PlayerPrefs.SetInt("CoinAmount", playerInfo.getCoinAmount());
        PlayerPrefs.SetString("score", levelUI.getTimer());
        PlayerPrefs.SetInt("tutorial", tutorialOn);
        Time.timeScale = 1f;
        Debug.Log(Time.timeScale);
        SceneManager.LoadScene("GameOver1");
    }
}
