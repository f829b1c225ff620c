/*
 * Runs the shop screen from the coin total saved in PlayerPrefs. Start loads the coins and enables
 * the buy buttons the player can afford. FixedUpdate then runs every physics step: it disables buy
 * buttons priced above the current total, and for each item whose saved flag is set it enables the
 * use button and hides the buy button. The price-taking purchase methods spend coins and set those
 * flags, so their effect on the buttons shows on the next step. Other public methods save the
 * chosen ball number or play a click and change scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class shopcontrol : MonoBehaviour
{
    public Button BUYcolorblue;
    public Button USEcolorblue;
    public Button BUYcolorpurple;
    public Button USEcolorpurple;
    public Button BUYcolororange;
    public Button USEcolororange;
    public Button BUYcolorgreen;
    public Button USEcolorgreen;
    public Button BUYcolorNice;
    public Button USEcolorNice;
    public Button BUYcolorNfire;
    public Button USEcolorNfire;
    public Button BUYjump1;
    public Button USEjump1;
    public Button BUYjump2;
    public Button USEjump2;
    public Button BUYgold;
    public Button USEgold;
    public Button BUYluckygold;
    public Button USEluckygold;
    public Button BUYspace;
    public Button USEspace;
    public Button BUYmx;
    public Button USEmx;
    /// <summary>
    /// Click sound played by the scene-change methods; purchases do not play it.
    /// </summary>
    private AudioSource button;
    public Text cointext;
    /// <summary>
    /// Working copy of the saved "coin" value; every purchase writes it back to PlayerPrefs before
    /// the label is refreshed.
    /// </summary>
    private int coin;

    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 when the key has never been saved, so a new player starts with no coins
        // and no buy button is enabled here.
        coin = PlayerPrefs.GetInt("coin");
        cointext.text = coin + "";
        button = GetComponent<AudioSource>();
        // Only enables buttons, by price tier 5, 13, 20, 45, 50, 60 and 100; a button whose tier
        // exceeds coin is left as it is until FixedUpdate turns it off.
        if (coin >= 5)
        {
            BUYcolorblue.interactable = true;
            BUYcolorpurple.interactable = true;
            BUYcolororange.interactable = true;
            BUYcolorgreen.interactable = true;
        }
        if (coin >= 13)
        {
            BUYcolorNice.interactable = true;
            BUYcolorNfire.interactable = true;
        }
        if (coin >= 20)
        {
            BUYjump1.interactable = true;
        }
        if (coin >= 45)
        {
            BUYjump2.interactable = true;
        }
        if (coin >= 50)
        {
            BUYgold.interactable = true;
        }
        if (coin >= 60)
        {
            BUYluckygold.interactable = true;
            BUYspace.interactable = true;
        }
        if (coin >= 100)
        {
            BUYmx.interactable = true;
        }
    }

    /// <summary>
    /// Never sets a buy button back to interactable, so one that becomes affordable after Start
    /// stays off. Each block covers every item priced at or above its threshold; for coin 30 only
    /// the under-45, under-50, under-60 and under-100 blocks run, leaving blue through jump1
    /// untouched.
    /// </summary>
    private void FixedUpdate()
    {
        if (coin < 5)
        {
            BUYcolorblue.interactable = false;
            BUYcolorpurple.interactable = false;
            BUYcolororange.interactable = false;
            BUYcolorgreen.interactable = false;
            BUYcolorNice.interactable = false;
            BUYcolorNfire.interactable = false;
            BUYjump1.interactable = false;
            BUYjump2.interactable = false;
            BUYgold.interactable = false;
            BUYluckygold.interactable = false;
            BUYspace.interactable = false;
            BUYmx.interactable = false;
        }
        if (coin < 13)
        {
            BUYcolorNice.interactable = false;
            BUYcolorNfire.interactable = false;
            BUYjump1.interactable = false;
            BUYjump2.interactable = false;
            BUYgold.interactable = false;
            BUYluckygold.interactable = false;
            BUYspace.interactable = false;
            BUYmx.interactable = false;
        }
        if (coin < 20)
        {
            BUYjump1.interactable = false;
            BUYjump2.interactable = false;
            BUYgold.interactable = false;
            BUYluckygold.interactable = false;
            BUYspace.interactable = false;
            BUYmx.interactable = false;
        }
        if (coin < 45)
        {
            BUYjump2.interactable = false;
            BUYgold.interactable = false;
            BUYluckygold.interactable = false;
            BUYspace.interactable = false;
            BUYmx.interactable = false;
        }
        if (coin < 50)
        {
            BUYgold.interactable = false;
            BUYluckygold.interactable = false;
            BUYspace.interactable = false;
            BUYmx.interactable = false;
        }
        if (coin < 60)
        {
            BUYluckygold.interactable = false;
            BUYspace.interactable = false;
            BUYmx.interactable = false;
        }
        if (coin < 100)
        {
            BUYmx.interactable = false;
        }
        // A saved flag above 0 marks an item as owned: its use button becomes clickable and its
        // buy button is hidden, which happens on the next physics step after the matching purchase
        // method sets the flag.
        if (PlayerPrefs.GetInt("colorblue") > 0)
        {
            USEcolorblue.interactable = true;
            BUYcolorblue.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("colorgreen") > 0)
        {
            USEcolorgreen.interactable = true;
            BUYcolorgreen.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("colororange") > 0)
        {
            USEcolororange.interactable = true;
            BUYcolororange.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("colorpurple") > 0)
        {
            USEcolorpurple.interactable = true;
            BUYcolorpurple.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("colorNice") > 0)
        {
            USEcolorNice.interactable = true;
            BUYcolorNice.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("colorNfire") > 0)
        {
            USEcolorNfire.interactable = true;
            BUYcolorNfire.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("jump1") > 0)
        {
            USEjump1.interactable = true;
            BUYjump1.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("jump2") > 0)
        {
            USEjump2.interactable = true;
            BUYjump2.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("gold") > 0)
        {
            USEgold.interactable = true;
            BUYgold.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("luckygold") > 0)
        {
            USEluckygold.interactable = true;
            BUYluckygold.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("space") > 0)
        {
            USEspace.interactable = true;
            BUYspace.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mx") > 0)
        {
            USEmx.interactable = true;
            BUYmx.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the click and loads "mainmenu" in Single mode, which unloads this shop scene.
    /// </summary>
    public void back()
    {
        button.Play();
        SceneManager.LoadScene("mainmenu", LoadSceneMode.Single);
    }

    /// <summary>
    /// Saves the chosen ball index under "ballnumber"; nothing in this class reads it back, and
    /// ownership is not checked here.
    /// </summary>
    public void whouse(int ballNumber)
    {
        PlayerPrefs.SetInt("ballnumber", ballNumber);
    }
    /// <summary>
    /// Leaves for the "freecoin" scene the same way back leaves for the menu.
    /// </summary>
    public void freecoin()
    {
        button.Play();
        SceneManager.LoadScene("freecoin", LoadSceneMode.Single);
    }
    /// <summary>
    /// Each purchase method subtracts whatever price it is given, saves the new total, shows the
    /// value read back from PlayerPrefs and sets the item's owned flag to 1. Affordability is only
    /// enforced through the buy buttons' interactable state. Example: with coin 13, colorNice(13)
    /// leaves coin 0; the next FixedUpdate hides BUYcolorNice, enables USEcolorNice, and the
    /// under-5 block disables every other buy button.
    /// </summary>
    public void colorblue(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("colorblue", 1);
    }
    public void colorgreen(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("colorgreen", 1);
    }
    public void colororange(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("colororange", 1);
    }
    public void colorpurple(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("colorpurple", 1);
    }
    public void colorNice(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("colorNice", 1);
    }
    public void colorNfire(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("colorNfire", 1);
    }
    /// <summary>
    /// jump1 and jump2 follow the same pattern as the colour items; Start opens their buy buttons
    /// at 20 and 45 coins.
    /// </summary>
    public void jump1(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("jump1", 1);
    }
    public void jump2(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("jump2", 1);
    }
    public void gold(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("gold", 1);
    }
    public void luckygold(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("luckygold", 1);
    }
    public void space(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("space", 1);
    }
    /// <summary>
    /// Same pattern as colorblue for the "mx" flag; Start only enables its buy button at 100 coins
    /// or more.
    /// </summary>
    public void mx(int price)
    {
        coin = coin - price;
        PlayerPrefs.SetInt("coin", coin);
        cointext.text = PlayerPrefs.GetInt("coin") + "";
        PlayerPrefs.SetInt("mx", 1);
    }
}
