/*
 * Gives each cloud a random sprite; the int Random.Range(0,3) picks index 0, 1 or 2 only.
 */
using System;
using UnityEngine;

public class cloudrandom : MonoBehaviour {
 
	public Sprite[] clouds;
	SpriteRenderer render;

	void Start () //Bulutun sprite'ı random olarak değişiyor
	{
		render = GetComponent<SpriteRenderer>();
		render.sprite = clouds[UnityEngine.Random.Range(0,3)];
	}

}
