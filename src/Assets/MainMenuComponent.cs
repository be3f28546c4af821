/*
 * Draws the title menu with immediate-mode GUI: Play loads the map level, Quit exits, and texture
 * t is drawn centred above the buttons.
 */
using UnityEngine;

public class MainMenuComponent : MonoBehaviour
{
    public Texture t;
    public float buttonHeight = .2f;
    public float button1Y = .4f;
    public float button2Y = .65f;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnGUI ()
    {
        int w = Screen.width;
        int h = Screen.height;
        if (GUI.Button(new Rect(w * 0.33f, button1Y*h, w * 0.33f, h * buttonHeight), "Play") ) {
            Application.LoadLevel("map");
        }
        if (GUI.Button(new Rect(w * 0.33f, button2Y*h, w * 0.33f,h * buttonHeight), "Quit") ) {
            Application.Quit();
        }
        float imageH = button1Y * h;
        // The image is as tall as the space above the Play button, and its width follows the
        // texture's aspect ratio.
        float imageW = ((float)t.width / t.height) * imageH;
        GUI.DrawTexture(new Rect(w / 2 - imageW / 2, 0, imageW, imageH), t);
    }
}
