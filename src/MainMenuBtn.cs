/*
 * Main menu handlers: the theme starts on load and each press plays a button sound. The level
 * loads asynchronously behind a loading screen with a progress bar, while the shop loads
 * synchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class MainMenuBtn : MonoBehaviour
{
    public GameObject loadingScreen;
    public Slider slider;
    public Text progressText;
     public void Start()
     {
        FindObjectOfType<AudioManager>().Play("theme");
     }
    public void PlayGame()
    {
        FindObjectOfType<AudioManager>().Play("button");
        StartCoroutine(LoadAsynchronously());
    }

    IEnumerator LoadAsynchronously()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync("LevelOne");

        loadingScreen.SetActive(true);

        while (!operation.isDone)
        {
            // Load progress reaches 0.9 before the scene activates, so dividing by 0.9 and
            // clamping fills the bar. For example, 0.45 shows 50%.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            slider.value = progress;
            progressText.text = (int)(progress * 100f) + "%";
            // Yielding null updates the bar once per frame until the load is done.
            yield return null;
        }
    }
    

    public void DisplayShop()
    {
        FindObjectOfType<AudioManager>().Play("button");
        SceneManager.LoadScene("Shop");
    }

    public void DisplaySetting()
    {
        FindObjectOfType<AudioManager>().Play("button");
        
    }

    public void QuitGame()
    {
        Debug.Log("Quit");
        Application.Quit();
    }
}
