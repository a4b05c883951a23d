/*
 * Initialises the Facebook SDK on wake and lets a button share the stored score as a link post.
 * When the player is logged out, ShareButton only requests read permissions, so the share happens
 * on a later press once logged in. While the SDK hides the game, the callback pauses time.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using System;

public class FacebookScript : MonoBehaviour
{
    public string score;
    // Start is called before the first frame update
    void Awake()
    {
        score = PlayerPrefs.GetString("score");

        FB.Init(AfterInitComplete, UnityCallBack, null);
    }

    void AfterInitComplete()
    {
        if(FB.IsInitialized)
        {
            FB.ActivateApp();
            Debug.Log("successful init facebook sdk");
        }
        else
        {
            Debug.LogError("Failed initialize");
        }
    }
	
	/// <summary>
	/// Setting timeScale to 0 freezes everything driven by scaled deltaTime, and 1 restores normal
	/// speed when the game is shown again.
	/// </summary>
	void UnityCallBack(bool isUnityShown)
    {
        if(isUnityShown)
        {
            Time.timeScale = 1f;
        }
        else
        {
            Time.timeScale = 0f;
        }
    }

    public void ShareButton()
    {
        List<string> permission = new List<string>();
        permission.Add("public_profile");
        permission.Add("email");
        permission.Add("user_friends");
        if(!FB.IsLoggedIn)
        {
            // This login call gets no callback, so sharing does not follow on its own after
            // logging in.
            FB.LogInWithReadPermissions(permission);
        }
        else
        {
            Share();
        }
    }

    public void Share()
    {
        FB.ShareLink(new System.Uri("http://google.com"), "Healisium: Descent", "Can You Beat My Best Survived Time? " + score, null, OnShare);
    }

    private void OnShare (IShareResult result)
    {
        // A cancelled share is logged through the same branch as an error.
        if(result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink error: " + result.Error);
        }
        else if(!String.IsNullOrEmpty(result.PostId))
        {
            Debug.Log(result.PostId);
        }
        else
        {
            Debug.Log("Share succeed");
        }
    }
}
