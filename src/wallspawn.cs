/*
 * Turns a mouse drag into a wall placed at the press point and rotated to match the drag
 * direction.
 */
using UnityEngine;

public class wallspawn : MonoBehaviour
{
    private Vector3 startpoint;
    private Vector3 endpoint;
    public GameObject wall;
    private bool creating;

    // Update is called once per frame
    void Update()
    {
        spawnwall();
    }

    void spawnwall()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startpoint = Input.mousePosition;
            // 10 units is the depth from the camera at which ScreenToWorldPoint places the point.
            startpoint.z = 10.0f;
            startpoint = Camera.main.ScreenToWorldPoint(startpoint);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            endpoint = Input.mousePosition;
            endpoint.z = 10.0f;
            endpoint = Camera.main.ScreenToWorldPoint(endpoint);
            creating = true;
        }
        if (creating)
        {
            // Vector3.Angle is unsigned, so the vector is taken from the lower point to the higher
            // one; dragging from (0,1) to (1,0) gives (-1,1) and 135 degrees.
            if (startpoint.y > endpoint.y)
            {
                Instantiate(wall, startpoint, Quaternion.Euler(0, 0, Vector3.Angle(startpoint - endpoint, new Vector3(1, 0, 0))));
            }
            else
            {
                Instantiate(wall, startpoint, Quaternion.Euler(0, 0, Vector3.Angle(endpoint - startpoint, new Vector3(1, 0, 0))));
            }
            creating = false;
        }

    }
}
