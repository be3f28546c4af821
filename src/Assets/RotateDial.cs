/*
 * A grabbable dial that turns its first child about outVec by following a grab point dragged
 * around its centre. The rotation is clamped to minRotate..maxRotate degrees, and GetValue maps it
 * linearly onto minValue..maxValue. Grab is called every frame while the dial is held, and Release
 * resets the drag anchor.
 */
using UnityEngine;

public class RotateDial : MonoBehaviour
{

    /* max    *MUST USE DEGREES* */
    public float maxRotate, minRotate;
    public float maxValue, minValue;
    public float startRot;
    public bool reverse;
    /* min */

    public float minGrabRad;
    private Vector3 tan1, tan2;
    public Vector3 outVec = Vector3.zero;

    private float currentRotation;

    private Vector2 lastGrab = Vector2.zero;

    // Use this for initialization
    void Start()
    {
        // tan1 and tan2 span the dial's plane perpendicular to outVec; tan1 is built from local
        // up, so an outVec parallel to up makes both zero.
        tan1 = Vector3.Cross(outVec, transform.InverseTransformDirection(Vector3.up));
        tan2 = Vector3.Cross(outVec, tan1);

        transform.GetChild(0).Rotate(outVec, startRot);
        currentRotation = startRot;
    }

    // Update is called once per frame
    void Update()
    {

        Debug.DrawRay(transform.position, transform.TransformDirection(tan1), Color.red);
        Debug.DrawRay(transform.position, transform.TransformDirection(tan2), Color.blue);
        Debug.DrawRay(transform.position, transform.TransformDirection(outVec), Color.green);

        Debug.DrawLine(transform.position + tan1 * lastGrab.x + tan2 * lastGrab.y, transform.position);
    }

    public void Grab(Vector3 pos)
    {
        Vector3 localGrab = transform.InverseTransformPoint(pos);
        // Points closer to the centre than minGrabRad end the grab instead of turning the dial.
        if (localGrab.sqrMagnitude < minGrabRad * minGrabRad)
        {
            Release();
        }
        else
        {
            // A zero lastGrab marks the first frame of a grab, so only the anchor is recorded and
            // the dial does not turn.
            if(lastGrab == Vector2.zero)
            {
                lastGrab.x = Vector3.Dot(localGrab, tan1);
                lastGrab.y = Vector3.Dot(localGrab,tan2);
            }
            else{
                Vector2 curr = new Vector2(Vector3.Dot(localGrab, tan1),Vector3.Dot(localGrab,tan2));
                Vector2 diff = curr - lastGrab;
                Vector2 mid = curr * .5f + lastGrab * .5f;

                float radius = mid.magnitude;
                mid.Normalize();

                Vector2 ptangent = new Vector2(-mid.y, mid.x);//cross is (-b,a)
                // The part of the drag tangent to the circle, divided by radius, approximates the
                // angle turned in radians.
                float rotChange = Vector2.Dot(ptangent,diff);
                float newRot = Mathf.Clamp(currentRotation + Mathf.Rad2Deg * rotChange / radius, minRotate, maxRotate);
                transform.GetChild(0).Rotate(outVec, newRot - currentRotation);
                currentRotation = newRot;
                lastGrab = curr;
            }
        }
    }

    public void Release()
    {
        lastGrab = Vector2.zero;
    }

    public float GetValue()
    {
        float range = maxRotate - minRotate;
        float valueRange = maxValue - minValue;
        // Example: rotation 0..90, value 0..10 and rotation 30 give alpha 1/3 and a value of about
        // 3.33, or about 6.67 when reversed.
        float alpha = (currentRotation - minRotate) / range;
        if (reverse)
        {
            alpha = 1 - alpha;
        }
        return alpha * valueRange + minValue;
    }
}
