/*
 * Drives a stamina-based boost: while Space is held and stamina remains, the bird's speed is
 * raised to 1 and stamina drains. Otherwise speed falls back to 0.5 and stamina refills. The bar
 * image tagged "blue" shows the fraction of stamina left, and it is redrawn only when the value
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boosting : MonoBehaviour
{
    public float currentStamina = 100;
    public float maxStamina = 100;

    private float lastStamina = 100;

    GameObject blue;
    Image blueImage;
    GameObject birdParent;
    birdScript birdScript;
    bool spacePressed;

    private void Start()
    {
        blue = GameObject.FindWithTag("blue");
        blueImage = blue.GetComponent<Image>();
        birdParent = GameObject.FindWithTag("bird");
        birdScript = birdParent.GetComponent<birdScript>();



    }

    private void Update()
    {

        if (Input.GetKey(KeyCode.Space))
        {

            spacePressed = true;

            if (currentStamina > 0)
            {
                // The drain is per frame, so a full 100 empties after 200 frames of held Space.
                currentStamina = currentStamina - 0.5f;
                birdScript.speed = 1f;
            }
            else
            {
                birdScript.speed = 0.5f;
            }


        }
        else
        {
            spacePressed = false;
            if (currentStamina < maxStamina)
            {
                // This can overshoot maxStamina by less than 0.2; for example, 99.9 becomes 100.1.
                currentStamina += 0.2f;
            }
            birdScript.speed = 0.5f;
        }

        if (lastStamina != currentStamina)
        {
            onStaminaChanged(currentStamina / maxStamina);
            lastStamina = currentStamina;
        }

    }

    void onStaminaChanged(float scale)
    {
        blueImage.fillAmount = scale;
    }
}
