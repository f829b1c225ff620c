using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class clspawn : MonoBehaviour {
 
	 public GameObject cam;
	 
	 SpriteRenderer rend;
	 public GameObject spc1, spc2, cloud, uppoint;
	 bool loop = true, cloudsp = true; //Bulut spawnı ve clspawn kontrolü
	
	void Start () {
		rend = GetComponent<SpriteRenderer>();
		StartCoroutine(cloudspawn());
	}

	void Update () 
	{
		// fadeout clears loop as its first step, so it starts only once.
		if(cam.transform.position.y > 200 && loop ) //200m ucundan itibaren fade yavaş yavaş başlayacak ve döngü bir kere yapılacak
		{
			StartCoroutine(fadeout());
		}
		
		// Above 220 the spawn loop ends after its current wait.
		if(cam.transform.position.y > 220)
		{
			cloudsp = false;	
		}
	}

	IEnumerator cloudspawn() //Bulut spawn, Bulut render kodundan random olarak sprite seçip render olacak
	{
		while (cloudsp)
		{
			Vector2 vec = new Vector2(UnityEngine.Random.Range(-2,2),uppoint.transform.position.y);
			Instantiate(cloud,vec,Quaternion.identity);
			yield return new WaitForSeconds(2);
			
		}
	}

	IEnumerator fadeout ()
	{
		loop = false;  
		// 990 steps of 0.01 s take about 10 seconds before the space objects appear and this
		// object is destroyed.
		for (float i = 1f; i > 0.01f; i = i - 0.001f) //Sprite yavaş yavaş kayboluyor.
		{
			Color c = rend.color;
			c.a = i;
			rend.color = c;

			yield return new WaitForSeconds(0.01f);
		}
		spc1.SetActive(true);
		spc2.SetActive(true);
		Destroy(gameObject);
	}
}
