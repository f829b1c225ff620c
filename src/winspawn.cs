/*
 * Spawns windobject every 15 seconds without end, at uppoint's height and a random x, with the
 * first spawn at Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class winspawn : MonoBehaviour
{
    public GameObject windobject;
    public GameObject uppoint;
    // Start is called before the first frame update
    private void Start()
    {
        StartCoroutine(windspawn());
    }
    IEnumerator windspawn()
    {
        while (true)
        {
            // Integer Random.Range excludes its maximum, so x is -2, -1, 0 or 1.
            Vector2 vec = new Vector3(Random.Range(-2,2), uppoint.transform.position.y);
            Instantiate(windobject, vec, Quaternion.identity);
            yield return new WaitForSeconds(15f);
        }
    }
}
