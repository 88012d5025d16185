/*
 * Fills the "Crates" parent object with random crates and clears it on restart. Each crate is
 * drawn from three normal and three golden prefabs, placed at a random x and y, and parented under
 * Crates so birdScript can search it. resetCrates raises isRemoving and the next Update clears it,
 * which lets crateMoving tell a bulk reset apart from a single delivered crate.
 */
using UnityEngine;

public class crateSpawner : MonoBehaviour
{
    public GameObject birdParent;
    birdScript birdScript;
    public GameObject handlerParent;
    handler handlerScript;

    public GameObject Crates;

    public GameObject crate1;
    public GameObject crate2;
    public GameObject crate3;

    public GameObject goldenCrate1;
    public GameObject goldenCrate2;
    public GameObject goldenCrate3;

    public bool isRemoving = false;

    void Start()
    {
        handlerScript = handlerParent.GetComponent<handler>();
        birdScript = birdParent.GetComponent<birdScript>();
        Crates = GameObject.FindWithTag("Crates");
        startCrates();
    }

    // Update is called once per frame
    void Update()
    {
        // This runs a frame after resetCrates, by which time the destroyed crates' OnDestroy calls
        // have already seen the flag.
        isRemoving = false;
    }

    public void startCrates()
    {

        // Seeds 150 crates at integer coordinates from -50 to 49 on each axis.
        for (int i = 0; i < 150; i++)
        {
            createCrate(Random.Range(-50, 50), Random.Range(-50, 50));
        }
    }

    public void resetCrates()
    {
        isRemoving = true;
        foreach (Transform crate in Crates.transform)
        {
            Destroy(crate.gameObject);
        }


    }

    public void createCrate(float x, float y)
    {
        // The crate is spawned at z -15, then placed at z -10 once it is parented.
        GameObject newCrate = Instantiate(GetRandomCrate(), new Vector3(x, y, -15), Quaternion.identity);
        newCrate.transform.parent = Crates.transform;

        // Position the crate (optional)
        newCrate.transform.position = new Vector3(x, y, -10);

    }


    GameObject GetRandomCrate()
    {
        // Integer Range excludes the upper bound, giving 1 to 8, so one crate in eight is golden.
        // The inner 1 to 3 then picks one of three prefabs with equal odds.
        int chooseGoldenCrate = Random.Range(1, 9);
        if (chooseGoldenCrate == 1)
        {
            int randomNumber = Random.Range(1, 4);


            GameObject newCrate;

            switch (randomNumber)
            {
                case 1:
                    newCrate = goldenCrate1;
                    break;
                case 2:
                    newCrate = goldenCrate2;
                    break;
                case 3:
                    newCrate = goldenCrate3;
                    break;
                default:
                    newCrate = goldenCrate1;
                    break;
            }

            return newCrate;
        }
        else
        {
            int randomNumber = Random.Range(1, 4);


            GameObject newCrate;

            switch (randomNumber)
            {
                case 1:
                    newCrate = crate1;
                    break;
                case 2:
                    newCrate = crate2;
                    break;
                case 3:
                    newCrate = crate3;
                    break;
                default:
                    newCrate = crate1;
                    break;
            }

            return newCrate;
        }

    }


    private class Crate
    {
        public float x;
        public float y;

        GameObject newCrate;



        public Crate(GameObject cratePrefab)
        {
            // x and y still hold their default 0 when the constructor runs, so the copy appears at
            // (0, 0, -15).
            newCrate = Instantiate(cratePrefab, new Vector3(x, y, -15), Quaternion.identity);
        }

    }



}
