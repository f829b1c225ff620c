/*
 * Destroys any coin, cloud or asteroid that enters this trigger.
 */
using UnityEngine;

public class destroy : MonoBehaviour {
 
	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "coin" ||col.tag == "cloud" || col.tag == "asteroid") //Item yok olma(Otomotik)
		{
			Destroy(col.gameObject);
		}

	}
	

}
