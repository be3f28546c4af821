/*
 * Moves a shark along a chain of SharkNode waypoints. It advances to the next node on reaching the
 * current one, turns toward it at up to turnspeed degrees per second, and moves forward at speed
 * through its CharacterController.
 */
using UnityEngine;

public class SharkMove : MonoBehaviour
{
    public SharkNode startNode;
    SharkNode nextNode;
    public float speed = 2f;
    public float turnspeed = 90;

    // Use this for initialization
    void Start()
    {
        nextNode = startNode;
    }

    // Update is called once per frame
    void Update()
    {
        // A sqrMagnitude below 4 means the shark is less than 2 units from the node.
        if ((transform.position - nextNode.transform.position).sqrMagnitude < 4)
        {
            nextNode = nextNode.next;
        }
        Quaternion origRot = transform.rotation;
        Quaternion desiredRot = Quaternion.LookRotation(nextNode.transform.position - transform.position);
        transform.rotation = Quaternion.RotateTowards(origRot, desiredRot, turnspeed*Time.deltaTime);
        GetComponent<CharacterController>().Move(transform.forward * speed * Time.deltaTime);    
    }

    void OnControllerColliderHit(ControllerColliderHit h)
    {
        Debug.Log( h.collider.gameObject.name);
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawLine(transform.position, startNode.transform.position);
    }
}
