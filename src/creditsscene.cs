/*
 * Keeps the credits scene up for ten seconds, then loads the mainmenu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class creditsscene : MonoBehaviour {
		
	void Start () {
		StartCoroutine(endsecond());
	}

	IEnumerator endsecond () //Kredi sahnesi
	{
		yield return new WaitForSeconds(10);
		SceneManager.LoadScene("mainmenu");
	}
}
