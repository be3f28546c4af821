using UnityEngine;

public class ToEndTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Any collider entering, not only the player's, loads the end scene.
    /// </summary>
    void OnTriggerEnter (Collider c)
    {
        Application.LoadLevel("end");
    }
}
