/*
 * Moves the camera up to follow the ball but never down, and each physics step turns the camera
 * height into the score and raises the saved high score.
 */
using UnityEngine;
using UnityEngine.UI;

public class cameramove : MonoBehaviour {

    public Transform ball;
	 Vector3 fposition;
     public Text scoretext;
	public float score;
	

    void Awake ()
     {
         Application.targetFrameRate = 60;
     }
 
	void Update () {
		
	if(this.ball.position.y > transform.position.y)
    {
        transform.position = new Vector3(transform.position.x, this.ball.position.y, transform.position.z);
    }
	
    }
	 
	void FixedUpdate() 
	{
	meterup();
	}

	void meterup()
	{
		
		// Ceil rounds up, so a camera at y 12.3 scores 13.
		score = Mathf.Ceil(transform.position.y);
		scoretext.text = score + "";
		if(PlayerPrefs.GetFloat("score") < score)
		{
			PlayerPrefs.SetFloat("score", score);
		}
		
	}
}
