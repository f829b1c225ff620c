/*
 * Tracks the ball's lives and the pause and game-over screens. Touching a Finish trigger costs a
 * life. With one life left, the ball is moved to campos and frozen through a countdown. With none,
 * gameEnd shows the game-over menu, sets gameend and adds to the saved deadcount; from six stored
 * deaths an interstitial ad is shown first. Pausing sets Time.timeScale to 0, and replay or
 * restart puts it back to 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class lifeandrestart : MonoBehaviour {

	public Text lifesec;
	int life, sec = 3;
	Rigidbody2D physics;
	public GameObject campos;
	Vector2 camposvec;
	public GameObject pausemenu, restartbutton, replaybutton, menuback, wallscript, pause;
	public Text pausetxt, highscore;
	int deadcount;
	public bool gameend;
	InterstitialAd reklamObjesi;

	void Start () {

		MobileAds.Initialize("ca-app-pub-0000000000000000~0000000000");
		YeniReklamAl(null,null);
		physics = GetComponent<Rigidbody2D>();
		
		// Only ballnumber 44 starts with two lives, so the respawn branch below is reachable only
		// for it.
		if (PlayerPrefs.GetInt("ballnumber") == 44) //NASA top can'ı
		{
			life = 2;
		}
		else
		life = 1;
	}
	

	private void OnTriggerEnter2D(Collider2D col) //Top map dışındaki Finish alanına temas edince can azalıyor
	{
		if(col.tag == "Finish")
		{
			life = life - 1;
			
			if(life == 1) 
			{
				camposvec = campos.transform.position;
				transform.position = camposvec;
				StartCoroutine(lifeAgain());
			}
			if(life == 0)
			{
				// StartCoroutine runs ReklamiGoster until its first yield. With an ad already
				// loaded, the key is deleted before gameEnd runs and gameEnd stores 1; otherwise
				// gameEnd stores the old count plus one and the key is deleted once the ad shows.
				if(PlayerPrefs.GetInt("deadcount") >= 6) //6 ölümden sonra reklam gösteriliyor
				{
				StartCoroutine(ReklamiGoster());
				gameEnd();
				}
				else
				{
					gameEnd();
				}
			}
		}
	}
	
IEnumerator lifeAgain () //Canı varsa geri dönüyor. Ekrana 3..2..1..0 şeklinde geri sayım yazıyor
	{
		// The sec == 3 check stops a second countdown from starting while one runs. It shows 3, 2,
		// 1, 0 one second apart, so the ball stays frozen about four seconds; WaitForSeconds uses
		// scaled time and stalls while timeScale is 0.
		if(sec == 3)
		{
	    pause.SetActive(false);
		physics.constraints = RigidbodyConstraints2D.FreezeAll;
		lifesec.enabled = true;
		while(true)
		{
		lifesec.text = sec + "";
		sec--;
		yield return new WaitForSeconds(1);
		if(sec == -1) 
		{
			break;
		}
		}
		lifesec.enabled = false;
		physics.constraints = RigidbodyConstraints2D.None;
		sec = 3;
		pause.SetActive(true);
		}
	}

	 IEnumerator ReklamiGoster()
    {
        while(!reklamObjesi.IsLoaded()) 
        {
            yield return null;
        }
        reklamObjesi.Show();
		PlayerPrefs.DeleteKey("deadcount"); //deadcount sonrasında her 6+ ad gostermesi şart
    }
    public void YeniReklamAl(object sender, EventArgs args)
    {
		if(reklamObjesi!=null)
		{
			 reklamObjesi.Destroy();
		}
       
        reklamObjesi = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");
        reklamObjesi.OnAdClosed += YeniReklamAl;
        AdRequest request = new AdRequest.Builder().Build();
        reklamObjesi.LoadAd(request);
    }

	void gameEnd() //oyun sonu scene
	{
		
		pausemenu.SetActive(true);
		pausetxt.enabled = true;
		pausetxt.text = "GAME OVER";
		restartbutton.SetActive(true);
		menuback.SetActive(true);
		gameend = true;
		deadcount = deadcount + 1;
		deadcount = deadcount + PlayerPrefs.GetInt("deadcount"); //Öldüğümüz sayısı
		PlayerPrefs.SetInt("deadcount", deadcount);
		       
	}

	public void gamePause() //Oyun durduruluyor.
	{
		sec = 3;
		if(!gameend)
		{
		wallscript.SetActive(false);
		pausemenu.SetActive(true);
		pausetxt.enabled = true;
		restartbutton.SetActive(true);
		pausetxt.text = "PAUSED";
		replaybutton.SetActive(true);
		highscore.enabled = true;
		highscore.text = "High Score= " + PlayerPrefs.GetFloat("score"); //En yüksek score yazıyor.
		Time.timeScale = 0f;
		}
	}
	public void backMenu() //Menüye gitme butonu
	{
		SceneManager.LoadScene("mainmenu");
	}
	public void replay() //Oyuna geri dönme butonu
	{
		restartbutton.SetActive(false);
		pausemenu.SetActive(false);
		pausetxt.enabled = false;
		replaybutton.SetActive(false);
		highscore.enabled = false;
		Time.timeScale = 1f;
		StartCoroutine(lifeAgain());
		wallscript.SetActive(true);
	}

	public void restart()
	{
		Time.timeScale = 1f;
		SceneManager.LoadScene("standartlevel1");
	}

}
