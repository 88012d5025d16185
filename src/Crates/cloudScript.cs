/*
 * Scrolls a cloud opposite to the bird's accumulated movement and wraps it between handler's start
 * and end bounds, giving an endless background. While handler.restartClouds is set, this object
 * returns to the position it had at Start.
 */
using UnityEngine;

public class cloudScript : MonoBehaviour
{

    public GameObject cloud;
    /// <summary>
    /// lastX and lastY hold the bird offsets already applied; both start at 0, as birdScript's
    /// currentX and currentY do.
    /// </summary>
    private float lastX;
    private float lastY;
    private float originalX;
    private float originalY;

    public GameObject handlerParent;
    handler handler;

    public GameObject bird;
    birdScript script;


    void Start()
    {
        script = bird.GetComponent<birdScript>();
        handler = handlerParent.GetComponent<handler>();
        originalX = transform.position.x;
        originalY = transform.position.y;
    }



    // Update is called once per frame
    void Update()
    {

        if (handler.restartClouds)
        {
            gameObject.transform.position = new Vector3(originalX, originalY, 0);
        }

        if (script.currentX != lastX)
        {
            // Moves by the negative of the change since the last frame: if currentX goes from 2 to
            // 2.5, the cloud shifts 0.5 left.
            cloud.transform.position = cloud.transform.position + new Vector3(lastX - script.currentX, 0, 0);
            lastX = script.currentX;

            if (cloud.transform.position.x >= handler.endX)
            {
                // Crossing either edge teleports the cloud to the opposite edge and also forces z
                // to -10.
                cloud.transform.position = new Vector3(handler.startX, cloud.transform.position.y, -10);
            } else if (cloud.transform.position.x <= handler.startX)
            {
                cloud.transform.position = new Vector3(handler.endX, cloud.transform.position.y, -10);
            }


        }

        if (script.currentY != lastY)
        {
            cloud.transform.position = cloud.transform.position + new Vector3(0, lastY - script.currentY, 0);

            lastY = script.currentY;


            if (cloud.transform.position.y >= handler.endY)
            {
                cloud.transform.position = new Vector3(cloud.transform.position.x, handler.startY, -10);
            } else if (cloud.transform.position.y <= handler.startY)
            {
                cloud.transform.position = new Vector3(cloud.transform.position.x, handler.endY, -10);
            }
        }

    }
}
