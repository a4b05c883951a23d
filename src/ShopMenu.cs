/*
 * Runs the upgrade shop. It loads coins and owned upgrades from PlayerPrefs and keeps them in
 * fields while the player buys. They are written back only in exitShop, before it returns to the
 * main menu. Each frame it refreshes the coin text and enables each buy button only when the price
 * is affordable and any required upgrade is owned. The buy methods deduct without checking,
 * relying on those buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopMenu : MonoBehaviour
{
    int coinAmount;
    int permaHeartCount;
    int shieldPowerUP;
    int speedUpPowerUP;
    int healthPowerUP;
    public Text coinAmountText;
    public Text permaHeartText;
    public Button permaHeartButton;
    public Button shieldButton;
    public Button speedButton;
    public Button healthButton;

    // Start is called before the first frame update
    void Start()
    {
        coinAmount = PlayerPrefs.GetInt("CoinAmount");
        // An unset key reads as 0, which is treated as the starting count of one heart.
        if (PlayerPrefs.GetInt("MaxHeart") == 0)
        {
            permaHeartCount = 1;
        }
        else
        {
            permaHeartCount = PlayerPrefs.GetInt("MaxHeart");
        }
        shieldPowerUP = PlayerPrefs.GetInt("Shield");
        speedUpPowerUP = PlayerPrefs.GetInt("Speed");
        healthPowerUP = PlayerPrefs.GetInt("Health");
    }

    // Update is called once per frame
    void Update()
    {
        coinAmountText.text = coinAmount.ToString();
        setButtonAlive();
        setHeartText();
    }

    public void setButtonAlive()
    {
        // Heart price depends on the count: 100 coins to go from 1 to 2, 400 from 2 to 3, and 3 is
        // the cap. With 2 hearts and 250 coins, the last branch disables the button.
        if (permaHeartCount == 3 || coinAmount < 100)
        {
            permaHeartButton.interactable = false;
        }
        else if (coinAmount >= 100 && permaHeartCount == 1)
        {
            permaHeartButton.interactable = true;
        }
        else if (coinAmount >= 400 && permaHeartCount == 2)
        {
            permaHeartButton.interactable = true;
        }
        else
        {
            permaHeartButton.interactable = false;
        }

        // Shield costs 50 and has no requirement; once owned, it stays disabled.
        if (coinAmount < 50 || shieldPowerUP == 1)
        {
            shieldButton.interactable = false;
        }
        else if (coinAmount >= 50 && shieldPowerUP == 0)
        {
            shieldButton.interactable = true;
        }
        else
        {
            shieldButton.interactable = false;
        }

        // Speed costs 150 and needs Shield owned. Health, below, costs 250 and needs both, so
        // purchases go Shield, then Speed, then Health.
        if (coinAmount < 150 || speedUpPowerUP == 1)
        {
            speedButton.interactable = false;
        }
        else if (coinAmount >= 150 && speedUpPowerUP == 0 && shieldPowerUP == 1)
        {
            speedButton.interactable = true;
        }
        else
        {
            speedButton.interactable = false;
        }

        if (coinAmount < 250 || healthPowerUP == 1)
        {
            healthButton.interactable = false;
        }
        else if (coinAmount >= 250 && healthPowerUP == 0 && shieldPowerUP == 1 && speedUpPowerUP == 1)
        {
            healthButton.interactable = true;
        }
        else
        {
            healthButton.interactable = false;
        }
    }

    public void setHeartText()
    {
        // The label shows the next heart's price, or MAX at the cap.
        if (permaHeartCount == 1)
        {
            permaHeartText.text = "100";
        }
        else if (permaHeartCount == 2)
        {
            permaHeartText.text = "400";
        }
        else if (permaHeartCount == 3)
        {
            permaHeartText.text = "MAX";
        }
    }

    public void buyPermaHeart()
    {
        // At count 3 neither branch runs, so nothing is charged.
        if (permaHeartCount == 1)
        {
            coinAmount -= 100;
            permaHeartCount++;
            FindObjectOfType<AudioManager>().Play("button");
        }
        else if (permaHeartCount == 2)
        {
            coinAmount -= 400;
            permaHeartCount++;
            FindObjectOfType<AudioManager>().Play("button");
        }
    }

    public void buyShield()
    {
        coinAmount -= 50;
        shieldPowerUP = 1;
        FindObjectOfType<AudioManager>().Play("button");
    }

    public void buySpeed()
    {
        coinAmount -= 150;
        speedUpPowerUP = 1;
        FindObjectOfType<AudioManager>().Play("button");
    }

    public void buyHealth()
    {
        coinAmount -= 250;
        healthPowerUP = 1;
        FindObjectOfType<AudioManager>().Play("button");
    }

    public void exitShop()
    {
        // The only place the shop writes to PlayerPrefs, so purchases persist only through this
        // method.
        PlayerPrefs.SetInt("CoinAmount", coinAmount);
        PlayerPrefs.SetInt("MaxHeart", permaHeartCount);
        PlayerPrefs.SetInt("Shield", shieldPowerUP);
        PlayerPrefs.SetInt("Speed", speedUpPowerUP);
        PlayerPrefs.SetInt("Health", healthPowerUP);
        FindObjectOfType<AudioManager>().Play("button");
        SceneManager.LoadScene("MainMenu");
    }
}
