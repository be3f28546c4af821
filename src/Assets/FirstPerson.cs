/*
 * Mouse-look camera that lets the player turn RotateDial controls. While Fire1 is held, a 2-unit
 * raycast against the grabbels layers passes the hit point to that dial's Grab each frame. The
 * dial being held is tracked, so Release is called on it when the button goes up, when the ray
 * hits a non-dial, or when another dial is grabbed.
 */
using UnityEngine;

public class FirstPerson : MonoBehaviour
{
    public LayerMask grabbels;
    private float rotX;
    private float rotY;

    private bool grabbing = false;
    private RotateDial rot;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Screen.lockCursor = true;

        rotY += Input.GetAxis("Mouse X");
        rotX += Input.GetAxis("Mouse Y");
        // Mouse Y is negated so that moving the mouse up pitches upward; pitch is not clamped.
        transform.localRotation = Quaternion.Euler(new Vector3(-rotX, rotY, 0));
        if (Input.GetButton("Fire1"))
        {
            RaycastHit hit;
            // If the ray hits nothing while Fire1 is held, the current grab is left as it is.
            if(Physics.Raycast(transform.position, transform.forward, out hit, 2f, grabbels.value))
            {
                RotateDial rotDial = hit.collider.GetComponent<RotateDial>();
                if (rotDial != null)
                {
                    // Switching straight to another dial releases the old one first, which resets
                    // its lastGrab anchor.
                    if (grabbing && ( rot != rotDial) && (rot != null))
                    {
                        rot.Release();
                    }
                    rotDial.Grab(hit.point);
                    grabbing = true;
                    rot = rotDial;
                }
                else
                {
                    if (grabbing) { 
                        grabbing = false;
                        rot.Release();
                    }
                }
            }
        }
        else
        {
            if (grabbing)
            { 
                grabbing = false;
                rot.Release();
            }
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void OnGUI()
    {
        GUI.Box(new Rect(Screen.width / 2, Screen.height / 2, 10, 10), "none");
    }
}
