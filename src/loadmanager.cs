/*
 * Shows a loading overlay, plays the button sound and loads a scene by build index in the
 * background, copying the load's progress into the slider each frame until it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class loadmanager : MonoBehaviour {

	public Slider progressBar;
	public GameObject black, loadingtext;
	AudioSource button;
		
	
	void Start () {
		button = GetComponent<AudioSource>();
	}

	public void load(int level)
	{
		progressBar.enabled = true;
		button.Play();
		black.SetActive(true);
		loadingtext.SetActive(true);
		StartCoroutine(startload(level));
	}

	IEnumerator startload(int level) //load İşlemi
	{
		AsyncOperation asyn = SceneManager.LoadSceneAsync(level);
 
		while(!asyn.isDone)
		{
			progressBar.value = asyn.progress;
			yield return null;		
		}
	}
}
