/*
 * Handles Google Play Games sign-in and the leaderboard screen. Start activates the Play Games
 * platform, and LogIn records the authentication result in login. Showing the leaderboard first
 * reports the saved high score and then opens the leaderboard UI; without a successful login it
 * only flashes failtext for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;

public class gpservicelogin : MonoBehaviour {

	public string leaderboard; 
	public GameObject showbutton, loginbutton, failtext;
	bool login;
	
	void Start()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
		
    }

  public void LogIn()
    {
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
				 login = true;
                Debug.Log("Login Sucess");  //Google play login
            }
            else
            {
				login = false;
				StartCoroutine(failanim());
                Debug.Log("Login failed");
            }
        });
    }
	
	IEnumerator failanim()
	{
		failtext.SetActive(true);
		yield return new WaitForSeconds(2f);
		failtext.SetActive(false);
	}



    public void OnShowLeaderBoard()
	{
		if(!login) //Login false ise fail anim geliyor
		{
			StartCoroutine(failanim());
		}
        else if(login) //True ise leaderboard gösteriliyor ve score google play'e gönderiliyor.
        {
			
		OnAddScoreToLeaderBorad();
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);
        }
    }
 
    public void OnAddScoreToLeaderBorad()
    {
        if (Social.localUser.authenticated) 
        {
            // The high score is kept as a float in PlayerPrefs and is truncated to long for
            // reporting; the report is sent only while the local user is authenticated.
            Social.ReportScore((long)PlayerPrefs.GetFloat("score"), leaderboard, success =>
            {
                if(success)
                {
                    Debug.Log("Update Score Success"); //Score success
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }
	
	public void back()
	{
		SceneManager.LoadScene("mainmenu");
	}
}
