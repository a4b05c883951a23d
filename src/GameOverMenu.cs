/*
 * Shows the stored score string on the game-over screen. Its buttons play the button sound, then
 * load the main menu or the first level. An AudioManager must already exist, either in this scene
 * or carried over from an earlier one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverMenu : MonoBehaviour
{
    private string result;

    public Text resultText;
    // Start is called before the first frame update
    void Start()
    {
        result = PlayerPrefs.GetString("score");

        resultText.text = result;
    }

    public void ReturnMainMenu()
    {
        FindObjectOfType<AudioManager>().Play("button");
        SceneManager.LoadScene("MainMenu");
    }

    public void Retry()
    {
        FindObjectOfType<AudioManager>().Play("button");
        SceneManager.LoadScene("LevelOne");
    }
}
