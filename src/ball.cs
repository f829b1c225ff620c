using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ball : MonoBehaviour {


	public Text cointext;
	public int coin;
	public Sprite[] skins;
	public GameObject fire, ice;
	Rigidbody2D physics;
	BoxCollider2D bxcollider;
	SpriteRenderer render;
	AudioSource[] audios; //Audiolar ve bunlar arasındaki geçiş
	lifeandrestart lifend; 
	int jumpPower = 600;
	float sayac; //Debuggerın ne zaman halledileceği
	float sec; //Debuggerın halledilmesi için gerekli süre geçtiğinde sıfırlanıyor.
	bool stay; //Topun duvarda olup olmadığını öğreniyoruz.
	public GameObject campos; //Topun taşınacağı pozisyon
	Vector2 camposvec;
	
	void Start () {
		lifend = GetComponent<lifeandrestart>();
		coin = PlayerPrefs.GetInt("coin"); //Eldeki coin miktarı
		cointext.text = PlayerPrefs.GetInt("coin") + "";
		physics = GetComponent<Rigidbody2D>();
		render = GetComponent<SpriteRenderer>();
		bxcollider = GetComponent<BoxCollider2D>();
		audios = GetComponents<AudioSource>();

		// Each skin block sets sprite, jump power, collider and effects together; an unmatched
		// ballnumber keeps the default 600 and the inspector state.
		if(PlayerPrefs.GetInt("ballnumber") == 10) //BALL SINIFI
		{
			render.sprite = skins[0];
			jumpPower = 600;
			bxcollider.enabled = false;
			fire.SetActive(false);
			ice.SetActive(false);
			
		}
		if(PlayerPrefs.GetInt("ballnumber") == 11)//ORANGE
		{
			render.sprite = skins[1];
			jumpPower = 600;
			bxcollider.enabled = false;
			fire.SetActive(false);
			ice.SetActive(false);
		}
		if(PlayerPrefs.GetInt("ballnumber") == 12)//RED
		{
			render.sprite = skins[2];
			jumpPower = 600;
			bxcollider.enabled = false;
			fire.SetActive(false);
			ice.SetActive(false);
		}
		if(PlayerPrefs.GetInt("ballnumber") == 13)//YELLOW
		{
			render.sprite = skins[3];
			jumpPower = 600;
			bxcollider.enabled = false;
			fire.SetActive(false);
			ice.SetActive(false);
		}
		if(PlayerPrefs.GetInt("ballnumber") == 14)//BLUE
		{
			render.sprite = skins[4];
			jumpPower = 600;
			bxcollider.enabled = false;
			fire.SetActive(false);
			ice.SetActive(false);
		}
		if(PlayerPrefs.GetInt("ballnumber") == 21) //ICE
		{
			// Ice uses skins[6] and fire uses skins[5], so the array order does not follow the
			// ballnumber order.
			render.sprite = skins[6];
			jumpPower = 600;
			bxcollider.enabled = false;
			fire.SetActive(false);
			ice.SetActive(true);
		}
		if(PlayerPrefs.GetInt("ballnumber") == 22)//FIRE
		{
			render.sprite = skins[5];
			jumpPower = 600;
			bxcollider.enabled = false;
			fire.SetActive(true);
			ice.SetActive(false);
		}
		if(PlayerPrefs.GetInt("ballnumber") == 31)//LEMON
		{
			render.sprite = skins[7];
			jumpPower = 900;
			bxcollider.enabled = false;
			fire.SetActive(false);
			ice.SetActive(false);
		}
		if(PlayerPrefs.GetInt("ballnumber") == 32)//MANDARIN
		{
			render.sprite = skins[8];
			jumpPower = 1200;
			bxcollider.enabled = false;
			fire.SetActive(false);
			ice.SetActive(false);
		}
		if(PlayerPrefs.GetInt("ballnumber") == 41) //SECRET
		{
			render.sprite = skins[9];
			jumpPower = 750;
			// Only skin 41 turns the box collider on.
			bxcollider.enabled = true;
			fire.SetActive(false);
			ice.SetActive(false);
		}
		if(PlayerPrefs.GetInt("ballnumber") == 42)//BALATA
		{
			render.sprite = skins[10];
			jumpPower = 750;
			bxcollider.enabled = false;
			fire.SetActive(false);
			ice.SetActive(false);
		}
		if(PlayerPrefs.GetInt("ballnumber") == 43)//GLOB
		{
			render.sprite = skins[11];
			jumpPower = 900;
			bxcollider.enabled = false;
			fire.SetActive(false);
			ice.SetActive(false);
		}
		if(PlayerPrefs.GetInt("ballnumber") == 44)//NASA
		{
			render.sprite = skins[12];
			jumpPower = 1500;
			bxcollider.enabled = false;
			fire.SetActive(false);
			ice.SetActive(false);
		}
	}

	void OnCollisionEnter2D(Collision2D col) //Top duvara sürtündüğünde atlar
	{
		// The hit sound plays on any collision; only a "wall" tag adds the upward force.
		audios[0].Play();
		if(col.gameObject.tag == "wall")
		{
			// The force is applied once per contact start, so a larger jumpPower gives a larger
			// climb per wall hit.
			physics.AddForce(new Vector2(0, jumpPower));
			sayac = 0;
			stay = true;
		}
	}
	
    void OnCollisionExit2D(Collision2D collision) //Top duvardan ayrıldığında sayacı 0 yapıyoruz.
    {
		sayac = 0;
		stay = false;
	}

	void FixedUpdate () {
		if(sec > 0) debug();
		// Both branches count the same way, so the timer runs whether or not the ball is touching
		// a wall and resets on each contact change.
		if(stay && !lifend.gameend) //Oyun bitmediyse ve top 6 saniyeden uzun süre takılı kalırsa debug çalışır.
		{
			sayac += Time.deltaTime;
			// More than 6 seconds without a new wall contact or exit moves the ball back to
			// campos.
			if(sayac > 6)
			{
				debug();
				sayac = 0;
			}
		}
		else if(!stay && !lifend.gameend)
		{
			sayac += Time.deltaTime;
			if(sayac > 6)
			{
				debug();
				sayac = 0;
			}
		}
	}
	void debug() //DebuggerIsInGame
	{
		camposvec = campos.transform.position;
		transform.position = camposvec;
		// sec grows by one frame's deltaTime per call, and FixedUpdate calls debug again while sec
		// is above 0, so the freeze is released on the next step once sec passes 0.02.
		sec += Time.deltaTime;
		physics.constraints = RigidbodyConstraints2D.FreezeAll;
		if(sec > 0.02) //Top 0,02 saniye boyunca sabitlenir
		{
			physics.constraints = RigidbodyConstraints2D.None;
			sec = 0;
			sayac = 0;
		}
	}

	private void OnTriggerEnter2D(Collider2D col) //Top coin toplayınca sesi çıkarıyor ve coini getirip yok ediyor.
	{
		if(col.tag == "coin")
		{
			audios[1].Play();
			coin = coin + 1;
			// The total is saved at once, so coins kept before a crash or quit are not lost.
			PlayerPrefs.SetInt("coin", coin);
			cointext.text = PlayerPrefs.GetInt("coin") + "";
			Destroy(col.gameObject);
		}

	}
}
