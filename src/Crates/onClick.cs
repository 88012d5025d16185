using UnityEngine;
using UnityEngine.UI;

public class onClick : MonoBehaviour
{

    public Button restartButton;

    // Start is called before the first frame update
    void Start()
    {
        restartButton.onClick.AddListener(restartClicked);

    }

    // Update is called once per frame
    void Update()
    {

    }

    void restartClicked()
    {
        // Reset runs even when startGame did nothing because the round was still going.
        GameObject.FindWithTag("handler").GetComponent<handler>().startGame();
        GameObject.FindWithTag("bird").GetComponent<birdScript>().Reset();
    }
}
