/*
 * Fades a sprite in from fully transparent while sending it downward at 2 units per second, and
 * moves it to uppoint whenever it enters a trigger tagged "downpoint", so it keeps re-entering
 * from there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeInFaller : MonoBehaviour
{
    private SpriteRenderer rend;
    public GameObject uppoint;
    public GameObject downpoint;
    private Rigidbody2D physics;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        Color color = rend.color;
        color.a = 0f;
        rend.color = color;
        StartCoroutine(fadein());
        rend = GetComponent<SpriteRenderer>();
        physics = GetComponent<Rigidbody2D>();
        physics.velocity = new Vector3(0, -2);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "downpoint")
        {
            transform.position = uppoint.transform.position;
        }
    }

    IEnumerator fadein()
    {
        for (float i = 0.01f; i <= 1f; i = i + 0.001f)
        {
            // Raises alpha from 0.01 by 0.001 per step, about 990 steps, each waiting at least
            // 0.01 s, so a full fade takes roughly ten seconds.
            Color c = rend.color;
            c.a = i;
            rend.color = c;
            yield return new WaitForSeconds(.01f);
        }
    }
}
