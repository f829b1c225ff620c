/*
 * Spawns an asteroid at once and then every five seconds at uppoint's height; the int Random.Range
 * picks x from -2, -1, 0 or 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class asteroidspawn : MonoBehaviour {
 
	public GameObject uppoint,asteroid;

	void Start () {
		StartCoroutine(astreoidspawn());

	}
 
	IEnumerator astreoidspawn () //Asteroid Spawn
	{
		while (true)
		{
		Vector2 vec = new Vector2(UnityEngine.Random.Range(-2,2),uppoint.transform.position.y);
		Instantiate(asteroid,vec,Quaternion.identity);
		yield return new WaitForSeconds(5);
		}
	}

 
}
