/*
 * Moves this layer opposite to the main camera's horizontal motion once the camera is more than
 * one unit from the x recorded in cameraOffset.
 */
using UnityEngine;

public class Parallaax : MonoBehaviour {

    public float speed;
    public float cameraOffset;
    void Start()
    {
    }
    void Update()
    {
        if (cameraOffset != Camera.main.transform.position.x)
        {
            // Each triggering frame moves the layer by speed times deltaTime, whatever the
            // camera's distance. For example, with cameraOffset 0 and the camera at 1.5, the layer
            // moves left and 1.5 is recorded, so the next move needs x above 2.5 or below 0.5.
            if (cameraOffset + 1f < Camera.main.transform.position.x || cameraOffset - 1f > Camera.main.transform.position.x)
            {
                if (Camera.main.transform.position.x > cameraOffset)
                {
                    transform.Translate(Vector3.left * speed * Time.deltaTime);
                    cameraOffset = Camera.main.transform.position.x;
                }
                if (Camera.main.transform.position.x < cameraOffset)
                {
                    transform.Translate(Vector3.right * speed * Time.deltaTime);
                    cameraOffset = Camera.main.transform.position.x;
                }
            }
        }
    }
}
