/*
 * Makes its object scroll with the world. Each frame it shifts by the negative of the change in
 * the bird's currentX and currentY, so it keeps a fixed place while the bird appears to fly.
 * Setting disable freezes it.
 */
using UnityEngine;

public class moving : MonoBehaviour
{
    GameObject birdParent;
    birdScript birdScript;
    GameObject handlerParent;
    handler handlerScript;


    public bool disable;

    float lastY;
    float lastX;

    // Start is called before the first frame update
    void Start()
    {
        birdParent = GameObject.FindWithTag("bird");
        handlerParent = GameObject.FindWithTag("handler");
        birdScript = birdParent.GetComponent<birdScript>();
        handlerScript = handlerParent.GetComponent<handler>();
    }

    // Update is called once per frame
    void Update()
    {

        if (!disable)
        {
            if (birdScript.currentX != lastX)
            {
                // For example, currentX moving from 0 to 0.3 shifts this object 0.3 left.
                gameObject.transform.position = gameObject.transform.position + new Vector3(lastX - birdScript.currentX, 0, 0);
                lastX = birdScript.currentX;
            }

            if (birdScript.currentY != lastY)
            {
                gameObject.transform.position = gameObject.transform.position + new Vector3(0, lastY - birdScript.currentY, 0);

                lastY = birdScript.currentY;

            }
        }


    }







}
