/*
 * Spawns a coin at uppoint's height, with x from -2 to 1, every coinsseconds: 7 when the saved
 * ballnumber is 42, otherwise 13.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class coins : MonoBehaviour {

	public GameObject coin,coinsall,uppoint;
	public int coinsseconds;
	
	void Start () {
		
		if(PlayerPrefs.GetInt("ballnumber") == 42)  
		{
			coinsseconds = 7; //Balata aldıysanız coin daha kısa sürede spawn olur.
		}
		
		else
		{
			coinsseconds = 13;
		}
		StartCoroutine (coinspawn());
	}

	IEnumerator coinspawn () 
	{
		while (true)
		{
		// Waiting before spawning means the first coin appears only after one full interval.
		yield return new WaitForSeconds(coinsseconds);
		Vector2 vec = new Vector2(UnityEngine.Random.Range(-2,2),uppoint.transform.position.y);
		Instantiate(coin,vec,Quaternion.identity);

		}
	}
}
