/*
 * Holds the player's stats in one component that other scripts find with FindObjectOfType and then
 * read or change through getters and setters. Awake loads coins and maximum hearts from
 * PlayerPrefs and fills health and the healthy meter. Several setters add a delta rather than
 * assign a value, and some of them clamp the result.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
    public float oriSpeed;
    public float movementSpeed;
    public int coinAmount;
    public int health;
    public int healthyMeter;
    public int maxHealth;
    public bool inPowerUP;

    public int watermelonCount = 0;
    public int chickenCount = 0;
    public int tomatoCount = 0;
    public int eggplantCount = 0;

    void Awake()
    {
        // Both speeds start at 7, and coins come out as 0 when the key has never been saved, since
        // GetInt returns 0 then.
        movementSpeed = 7.0f;
        oriSpeed = 7.0f;
        coinAmount = PlayerPrefs.GetInt("CoinAmount");

        // A stored 0, which includes a missing key, gives one heart, so the player never starts
        // with zero maximum health.
        if (PlayerPrefs.GetInt("MaxHeart") == 0)
        {
            maxHealth = 1;
        } else
        {
            maxHealth = PlayerPrefs.GetInt("MaxHeart");
        }

        health = maxHealth;
        healthyMeter = 100;
    }

    public int getPlayerCoin()
    {
        return coinAmount;
    }

    public float getPlayerMovementSpeed()
    {
        return movementSpeed;
    }

    public int getPlayerHealth()
    {
        return health;
    }

    public int getMaxHealth()
    {
        return maxHealth;
    }

    public int getCoinAmount()
    {
        return coinAmount;
    }

    public int getHealthyMeter()
    {
        return healthyMeter;
    }

    public float getOriSpeed()
    {
        return oriSpeed;
    }

    public bool getInPowerUP()
    {
        return inPowerUP;
    }

    public int getWatermelonCount()
    {
        return watermelonCount;
    }

    public int getChickenCount()
    {
        return chickenCount;
    }

    public int getTomatoCount()
    {
        return tomatoCount;
    }

    public int getEggplantCount()
    {
        return eggplantCount;
    }

    public void setPlayerCoin(int coin)
    {
        coinAmount = coin;
    }

    public void setPlayerMovementSpeed(float speed)
    {
        movementSpeed = speed;
    }

    /// <summary>
    /// Subtracts the argument, so a positive value deals damage and a negative one heals, and the
    /// result is clamped to 0..maxHealth; for example, health 1 and max 3 with damage -5 gives 6,
    /// which is clamped to 3.
    /// </summary>
    public void setPlayerHealth(int damage)
    {
        this.health -= damage;

        if (this.health > maxHealth)
        {
            this.health = maxHealth;
        } else if (this.health < 0)
        {
            this.health = 0;
        }
    }

    /// <summary>
    /// Adds rather than assigns, unlike setPlayerCoin, and a spend larger than the balance floors
    /// at 0.
    /// </summary>
    public void setCoinAmount(int amount)
    {
        coinAmount += amount;

        if (coinAmount <  0)
        {
            coinAmount = 0;
        }
    }

    /// <summary>
    /// Adds the delta and clamps the result to 1..100, so the meter never reaches zero; for
    /// example, 95 plus 10 gives 100.
    /// </summary>
    public void setHealthyMeter(int meter)
    {
        healthyMeter += meter;

        if (healthyMeter >= 100)
        {
            healthyMeter = 100;
        }

        if (healthyMeter <= 1)
        {
            healthyMeter = 1;
        }
    }

    public void setInPowerUP(bool powerup)
    {
        inPowerUP = powerup;
    }

    /// <summary>
    /// The four fruit setters each add the count to a tally with no bounds.
    /// </summary>
    public void setWatermelon(int count)
    {
        watermelonCount += count;
    }

    public void setChicken(int count)
    {
        chickenCount += count;
    }

    public void setTomato(int count)
    {
        tomatoCount += count;
    }

    public void setEggplant(int count)
    {
        eggplantCount += count;
    }

}
