using UnityEngine;

public class SharkNode : MonoBehaviour {

    public SharkNode next;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Draws the link to next in the editor. next must be assigned.
        Gizmos.DrawLine(transform.position, next.transform.position);
    }
}
