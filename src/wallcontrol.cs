/*
 * Manages a drawn wall: it reparents itself under the object tagged "Walls", breaks after three
 * ball hits, and is removed on reaching a "Finish" trigger or when the group grows past three.
 */
using UnityEngine;

public class wallcontrol : MonoBehaviour
{
    private GameObject Walls;
    public Sprite[] broken;
    public GameObject brokenfx;
    private int ballcol;
    private SpriteRenderer spriterender;

    // Start is called before the first frame update
    void Start()
    {
        spriterender = GetComponent<SpriteRenderer>();
        Walls = GameObject.FindGameObjectWithTag("Walls");
        // Setting the parent appends this wall as the last child, so child 0 is the oldest wall
        // and the last child is the newest.
        transform.parent = Walls.transform;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
            Destroy(Walls.transform.GetChild(Walls.transform.childCount - 1).gameObject);

        if (col.gameObject.tag == "ball")
        {
            // Hit one shows broken[0], hit two shows broken[1], and hit three spawns brokenfx and
            // destroys the wall.
            ballcol = ballcol + 1;
            if (ballcol == 1)
            {
                spriterender.sprite = broken[0];
            }
            if (ballcol == 2)
            {
                spriterender.sprite = broken[1];
            }
            if (ballcol == 3)
            {
                Instantiate(brokenfx, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Finish")
        {
            Destroy(gameObject);
        }
    }

    private void FixedUpdate()
    {
        if (Walls.transform.childCount > 3)
            Destroy(Walls.transform.GetChild(0).gameObject);
    }
}
