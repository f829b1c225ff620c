/*
 * Turns the PointEffector2D on each spawned asteroid off when the saved ballnumber is 43 or 44,
 * and on for every other value.
 */
using UnityEngine;

public class asteroid : MonoBehaviour {
 
	PointEffector2D peffector2d; //Asteroid spawn olunca çekme etkisi
 
	void Start () {
		peffector2d = GetComponent<PointEffector2D>();

		if (PlayerPrefs.GetInt("ballnumber") == 44)
        {
            peffector2d.enabled = false;
        }
		else if(PlayerPrefs.GetInt("ballnumber") == 43)
		{
			peffector2d.enabled = false;
		}
		
		else
		{
			peffector2d.enabled = true;
		}
	}
}
