using UnityEngine;

public class EndCard : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape)) {
            Application.Quit();
        }
    }

    void OnGUI()
    {
        // The box is 250 by 250 and is offset by half its size, so it sits centred on screen.
        GUI.Box(new Rect(Screen.width / 2 - 125, Screen.height / 2 - 125, 250, 250), "Thank you for playing \"You, Boat\", \nmy first Ludum Dare game!\n Press Esc to quit.");
    }
}
