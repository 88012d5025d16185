/*
 * Reads keyboard input for the player's bird: A and D rotate it, W and S build velocity, and E
 * picks up the nearest crate in range. The bird never moves its own transform. Instead it
 * accumulates currentX and currentY, which the scrolling scripts read to shift the world the
 * opposite way. A carried crate is parented to the bird and stops scrolling until loseCrate or
 * Reset clears it.
 */
using UnityEngine;
using TMPro;

using static Unity.Mathematics.math;

public class birdScript : MonoBehaviour
{
    private float velocity = 0;
    private float zRotation = 0;
    public float currentX = 0;


    public float currentY = 0;
    const float collectDistance = 5f; // Adjust as needed

    public GameObject bird;
    public SpriteRenderer spriteRenderer;
    public Rigidbody rigidBody;

    public float speed;
    public float backSpeed;
    public float rotationSpeed;

    /// <summary>
    /// When true, turning and position updates stop, but W and S still change velocity.
    /// </summary>
    public bool disableMoving = false;

    GameObject crates;
    bool hasCrate = false;
    GameObject theCollectedCrate;


    void Start()
    {
        crates = GameObject.FindWithTag("Crates");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("a") && !disableMoving)
        {
            bird.transform.Rotate(Vector3.forward, rotationSpeed);
            zRotation += rotationSpeed;

        }


        if (Input.GetKey("d") && !disableMoving)
        {
            bird.transform.Rotate(Vector3.back, rotationSpeed);
            zRotation -= rotationSpeed;

        }


        if (Input.GetKey("w"))
        {
            velocity += speed;
        }


        if (Input.GetKey("s"))
        {
            velocity -= backSpeed;
        }



        if (Input.GetKeyDown("e") && !hasCrate)
        {
            GameObject closestCrate = getClosestCrate();
            if (closestCrate != null)
            {
                hasCrate = true;
                theCollectedCrate = closestCrate;
                // Places the crate on the bird, 5 units toward negative z, and disables its
                // crateMoving so it no longer scrolls with the world.
                theCollectedCrate.transform.position = bird.transform.position - new Vector3(0, 0, 5);
                theCollectedCrate.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                theCollectedCrate.transform.SetParent(bird.transform);
                theCollectedCrate.GetComponent<crateMoving>().disable = true;
            }
        }


        if (getClosestCrate() != null && !hasCrate)
        {
            GameObject.FindWithTag("e text").GetComponent<TMP_Text>().enabled = true;
        }
        else
        {
            GameObject.FindWithTag("e text").GetComponent<TMP_Text>().enabled = false;
        }


        // Each frame velocity becomes (velocity + speed) * 0.1. While W is held this settles at
        // speed / 9; for example, speed 0.9 gives 0.1 per frame. After release it decays to almost
        // zero within a few frames.
        velocity *= 0.1f;

        // Adding 90 degrees makes a zero rotation point along +Y, so an unrotated bird moves
        // straight up.
        float radians = (bird.transform.rotation.eulerAngles.z + 90) * (Mathf.PI / 180);
        float X = velocity * Mathf.Cos(radians);
        float Y = velocity * Mathf.Sin(radians);

        if (!disableMoving)
        {
            currentX += X;
            currentY += Y;
        }

    }

    public void loseCrate()
    {
        hasCrate = false;
        theCollectedCrate = null;
    }

    public void Reset()
    {
        zRotation = 0;
        hasCrate = false;
        if (theCollectedCrate != null)
        {
            Destroy(theCollectedCrate);
        }
        theCollectedCrate = null;

    }


    public GameObject getClosestCrate()
    {
        float closestDistance = 10000;
        GameObject closestCrate = null;



        foreach (Transform crate in crates.transform)
        {
            // Uses Manhattan distance in x and y and ignores z. Only a crate closer than
            // collectDistance is returned, so null means nothing is in reach.
            float distance = abs(crate.position.x - bird.transform.position.x) + abs(crate.position.y - bird.transform.position.y);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closestCrate = crate.gameObject;
            }
        }

        if (closestDistance < collectDistance)
        {
            return closestCrate;
        }
        else
        {
            return null;
        }
    }
}
