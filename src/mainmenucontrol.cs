/*
 * Drives the main menu. Play and back swap the main buttons for the classic-mode panel showing the
 * saved high score, and back again. The other buttons play the click sound and load their scenes.
 * The play button stays hidden until the tutorial key is above 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainmenucontrol : MonoBehaviour {
 
	
	public GameObject classiclevel, buttonplay, buttonexit, buttonstart, buttonback, buttonshop,
	scoresprite, buttontutorial, buttoncredits, buttonleaderboard;
	public Text scoretext, tutorialtext;
	AudioSource button;

	
	void Start () {
		button = GetComponent<AudioSource>();
		// Requests 720 by 1280 full screen each time the menu starts.
		Screen.SetResolution(720, 1280, true); //Ekran çözünürlüğünü belirliyoruz.
		if (PlayerPrefs.GetInt("tutorial") > 0) //tutorial değeri varsa play butonu gözükür yoksa gözükmez.
		{
			buttonplay.SetActive(true);
			tutorialtext.enabled = false;
		}
		else
		{
			buttonplay.SetActive(false);
			tutorialtext.enabled = true;
		}
	}
	
	public void play() //Oyuna başla buttonu
	{
		button.Play();
		buttonleaderboard.SetActive(false);
		buttontutorial.SetActive(false);
		buttonplay.SetActive(false); 
		buttonexit.SetActive(false); 
		buttonshop.SetActive(false);
		buttoncredits.SetActive(false);
		buttonback.SetActive(true); 
		buttonstart.SetActive(true);
		classiclevel.SetActive(true);
		scoresprite.SetActive(true);
		scoretext.enabled = true;
		// The score shown is the float high score that cameramove writes.
		scoretext.text = PlayerPrefs.GetFloat("score") + "";//Highscore yazıyor
	}
	public void leaderboard()
	{
		button.Play();
		SceneManager.LoadScene("leaderboard");
	}
	public void credits() //kreditler
	{
		button.Play();
		SceneManager.LoadScene("credits");
	}
	public void tutorial() //tutorial'a bir kere girince play butonu açılıyor.
	{
		button.Play();
		// Saving tutorial as 1 before the scene loads is what shows the play button the next time
		// this menu starts.
		PlayerPrefs.SetInt("tutorial",1);
		SceneManager.LoadScene("tutorial");
	}
	public void shop()
	{
		button.Play();
		SceneManager.LoadScene("shop");
	}
	public void exit()
	{
		Application.Quit(); // Oyundan çıkış butonu.
	}
	public void back() // Classic GameMode geri dönüş butonu.
	{
		button.Play();
		scoretext.enabled = false;
		scoresprite.SetActive(false);
		buttonback.SetActive(false);
		classiclevel.SetActive(false);
		buttonstart.SetActive(false);
		buttonleaderboard.SetActive(true);
		buttoncredits.SetActive(true);
		buttonplay.SetActive(true);
		buttonexit.SetActive(true);
		buttontutorial.SetActive(true);
		buttonshop.SetActive(true);
	}
}
