/*
 * Destroys this object as soon as it enters a trigger tagged "Finish".
 */
using UnityEngine;

public class wind : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Finish")
        {
            Destroy(gameObject);
        }
    }
}
