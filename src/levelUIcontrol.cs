/*
 * Refreshes the level HUD every frame from PlayerInfo: heart icons, coin count, elapsed time and
 * the colour-coded healthy meter. getTimer returns the time text built by the most recent Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelUIcontrol : MonoBehaviour
{
    PlayerInfo playerInfo;
    public Image[] hearts;
    
    public Image healthyMeter;

    //hp values
    public Sprite fullHeart;
    public Sprite emptyHeart;

    public Text coinText;
    public Text timerText;

    public int health;
    public int numOfHearts;

    float healthyMeterAmount;

    public float startTime;
    float t;

    public string minutes;
    public string seconds;

    float counter = 2f;

    // Start is called before the first frame update
    void Start()
    {
        playerInfo = FindObjectOfType<PlayerInfo>();

        health = playerInfo.getPlayerHealth();
        numOfHearts = playerInfo.getMaxHealth();

        // Time.time at Start is the zero point, so the clock counts from when this object started,
        // not from game launch.
        startTime = Time.time;

        healthyMeterAmount = playerInfo.getHealthyMeter();
    }

    // Update is called once per frame
    void Update()
    {
        health = playerInfo.getPlayerHealth();
        healthyMeterAmount = playerInfo.getHealthyMeter();

        numOfHearts = playerInfo.getMaxHealth();

        // A heart slot is full when its index is below current health and visible when its index
        // is below max health. For example, health 2 and max 3 fill slots 0 and 1, leave slot 2
        // empty and hide any others.
        for (int i = 0; i < hearts.Length; i++)
        {
            if ( i < health )
            {
                hearts[i].sprite = fullHeart;
            }
            else
            {
                hearts[i].sprite = emptyHeart;
            }

            if (i < numOfHearts)
            {
                hearts[i].enabled = true;
            }
            else
            {
                hearts[i].enabled = false;
            }
        }

        coinText.text = playerInfo.getCoinAmount().ToString();

        // For example t = 75.4 gives "1:15". Seconds are whole and not zero-padded.
        t = Time.time - startTime;
        minutes = ((int)t / 60).ToString();
        seconds = ((int)t % 60).ToString();

        timerText.text = minutes + ":" + seconds;

        HealthyMeter();
    }

    void HealthyMeter()
    {
        // Values below 1 are raised to 1 for display only, since the amount is read again every
        // frame, so the bar never looks completely empty.
        if (healthyMeterAmount < 1f)
        {
            healthyMeterAmount = 1f;
        }

        // The meter is treated as a 0–100 value, so 50 fills half the bar and falls in the yellow
        // band.
        healthyMeter.fillAmount = healthyMeterAmount / 100f;

        

        // Colour bands: above 60 is green, above 15 up to 60 is yellow, and 15 or less is red.
        if (healthyMeterAmount > 60)
        {
            healthyMeter.color = Color.green;
        }
        else if (healthyMeterAmount <= 60 && healthyMeterAmount > 15)
        {
            healthyMeter.color = Color.yellow;
        }
        else if (healthyMeterAmount <= 15)
        {
            healthyMeter.color = Color.red;
        }

        
    }

    public string getTimer()
    {
        return minutes + ":" + seconds;
    }
}
