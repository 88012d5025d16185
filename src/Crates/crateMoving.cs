/*
 * Keeps a crate fixed in the scrolling world by applying the negative of the bird's offset
 * changes, unless the crate is being carried. Touching a collider named "Nest" scores the crate's
 * points with handler, destroys the crate and frees the bird to pick up another. Whenever a crate
 * is destroyed outside a bulk reset, it asks crateSpawner for a replacement at a random spot,
 * which keeps the crate count constant.
 */
using UnityEngine;

public class crateMoving : MonoBehaviour
{

    GameObject birdParent;
    birdScript birdScript;
    GameObject handlerParent;
    handler handlerScript;
    public GameObject newCrate;
    crateSpawner crateSpawner;
    public int points;

    /// <summary>
    /// birdScript sets this on pickup. It stops the scrolling in Update because the crate then
    /// follows the bird as its child.
    /// </summary>
    public bool disable;

    float lastY;
    float lastX;

    GameObject cratesObject;


    // Start is called before the first frame update
    void Start()
    {
        birdParent = GameObject.FindWithTag("bird");
        handlerParent = GameObject.FindWithTag("handler");
        birdScript = birdParent.GetComponent<birdScript>();
        handlerScript = handlerParent.GetComponent<handler>();
        cratesObject = GameObject.FindWithTag("Crates");
        Debug.Log(cratesObject.name + " sadddddddd");
        crateSpawner = cratesObject.GetComponent<crateSpawner>();
        Debug.Log(crateSpawner.name + ".-------ff");
    }

    // Update is called once per frame
    void Update()
    {
        if (!disable)
        {
            if (birdScript.currentX != lastX)
            {
                newCrate.transform.position = newCrate.transform.position + new Vector3(lastX - birdScript.currentX, 0, 0);
                lastX = birdScript.currentX;
            }

            if (birdScript.currentY != lastY)
            {
                newCrate.transform.position = newCrate.transform.position + new Vector3(0, lastY - birdScript.currentY, 0);

                lastY = birdScript.currentY;

            }
        }
    }

    

    //OnTriGGER
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.gameObject.name == "Nest")
        {
            handlerScript.addPoint(points);
            // Destroy takes effect at the end of the frame, so the loseCrate call that follows
            // still runs.
            Destroy(gameObject);
            birdScript.loseCrate();
        }



    }

    private void OnDestroy()
    {
        Debug.Log(crateSpawner.name + "-----sdsa");
        // isRemoving is true during crateSpawner.resetCrates, so crates cleared by a reset are not
        // replaced. Integer Random.Range gives -50 to 49.
        if (!crateSpawner.isRemoving)
        {
            if (cratesObject != null)
            {

                // Get the component reference
                crateSpawner crateSpawner = cratesObject.GetComponent<crateSpawner>();

                if (crateSpawner != null)
                {
                    // Access and use the 'crateSpawner' component
                    crateSpawner.createCrate(Random.Range(-50, 50), Random.Range(-50, 50));
                }
                else
                {
                    Debug.LogWarning("crateSpawner component not found on the 'Crates' GameObject.");
                }
            }
            else
            {
                Debug.LogWarning("No GameObject with the 'Crates' tag found.");
            }
        }
    }
}
