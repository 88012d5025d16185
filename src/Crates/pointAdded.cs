/*
 * Shows a floating score popup. AnimatePoint picks the sprite for a 1- or 3-point delivery, clones
 * this object at the object tagged "nest", drifts the clone in one direction and then hides it.
 * handler starts this as a coroutine for each point award.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using static Unity.Mathematics.math;


public class pointAdded : MonoBehaviour {

    public Sprite point1;
    public Sprite point3;
    void Start() {



    }

    void Update() {

    }

    public IEnumerator AnimatePoint (int points)
    {

        switch (points)
        {
            case 1:
                gameObject.GetComponent<SpriteRenderer>().sprite = point1;
                break;

            case 3:
                gameObject.GetComponent<SpriteRenderer>().sprite = point3;
                break;

        }

        GameObject pointClone = Instantiate(gameObject);
        pointClone.transform.position = GameObject.FindWithTag("nest").transform.position + new Vector3(0, 0, -5);
        pointClone.GetComponent<SpriteRenderer>().enabled = true;


        int randomAngle = Random.Range(150, 30);

        // 150 steps of 0.008 move the clone 1.2 units in total, and each step waits at least 0.01
        // seconds.
        for (int i = 0; i < 150; i++)
        {
            float X = 0.008f * Mathf.Cos(radians(randomAngle));
            float Y = 0.008f * Mathf.Sin(radians(randomAngle));
            pointClone.transform.position = pointClone.transform.position + new Vector3(X, Y, 0);
            yield return new WaitForSeconds(0.01f);
        }


        pointClone.GetComponent<SpriteRenderer>().enabled = false;

    }
}
