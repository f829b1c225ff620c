/*
 * Runs the free-coin screen. Pressing the reward button shows an interstitial ad once one has
 * loaded, adds one coin at once and locks the button for three hours. The reward time is saved as
 * DateTime ticks in lastRewardTime and reloaded in Start. Update unlocks the button after the
 * wait, but only when a fresh ad is loaded. Each ad close loads a new ad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class freecoincontrol : MonoBehaviour {

	public Text cointext;
	public Text timetext;
	public Text waitTxt;
	public Button rewardbutton;

	InterstitialAd reklamObjesi;

	ulong lastReward = 0;
	void Start () {
		MobileAds.Initialize("ca-app-pub-0000000000000000~0000000000");
		YeniReklamAl(null,null);
		// The default "0" keeps the parse valid before any reward has been saved.
		lastReward = (ulong.Parse(PlayerPrefs.GetString("lastRewardTime", "0")));  
		cointext.text = (PlayerPrefs.GetInt("coin") + ""); //Eldeki coin miktarı
		timetext.text = PlayerPrefs.GetString("lastTime", timetext.text); //coin'i son alışımız		 
	}

	public void back() //Coin sahnesindeki geri butonu
	{
		SceneManager.LoadScene("shop");
	}
	IEnumerator ReklamiGoster()
    {
        while(!reklamObjesi.IsLoaded())
        {
            yield return null;
        }
        reklamObjesi.Show();
    }
    public void YeniReklamAl(object sender, EventArgs args)
    {
		if(reklamObjesi!=null)
		{
			 reklamObjesi.Destroy();
		}
       
        reklamObjesi = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");
        // Subscribing this method to OnAdClosed makes every closed ad destroy itself and be
        // replaced by a newly requested one.
        reklamObjesi.OnAdClosed += YeniReklamAl;
        AdRequest request = new AdRequest.Builder().Build();
        reklamObjesi.LoadAd(request);
    }

	public void RewardButton2()
	{
		StartCoroutine(ReklamiGoster());
		lastReward = (ulong)DateTime.Now.Ticks;
		PlayerPrefs.SetString("lastRewardTime", lastReward.ToString());
		PlayerPrefs.SetString("lastTime", DateTime.Now.Hour + ":" + DateTime.Now.Minute); //Son alışverişin saatini getiriyoruz.
		timetext.text = PlayerPrefs.GetString("lastTime");
		rewardbutton.interactable = false; //Button 10800 saniye geçmeden tekrar interact olmayacak.
		PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + 1); //Aynı zamanda eldeki coin miktarı 1 artıyor.
		cointext.text = (PlayerPrefs.GetInt("coin") + ""); //Elimizdeki coinleri yazdırıyoruz.

	}

	void Update () 
	{
		if(!rewardbutton.IsInteractable()) //Button kapalıyken bekleme süresini kontrol ediyor
		{
		// Ticks are 100 ns, so dividing by 10000 gives milliseconds; 10800000 ms is 10800 seconds,
		// three hours. One hour after a reward, timer is 3600000 and tikSayaci is 7200.
		ulong timer = ((ulong)DateTime.Now.Ticks - lastReward)/10000;
		float tikSayaci = (10800000 - (float)timer) / 1000f; //Kalan süre (saniye)

		if (tikSayaci <= 0) //Süre dolunca reklam yüklendiyse button tekrar aktif
        {
			waitTxt.enabled = true;
            if (reklamObjesi.IsLoaded())
			{
				waitTxt.enabled = false;
				rewardbutton.interactable = true;
			}
            
        }
        }
	}
}
