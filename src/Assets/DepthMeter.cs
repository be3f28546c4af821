/*
 * Positions two depth-meter markers each frame: targetMeter follows the Floatation component's
 * targetDepth, and currentMeter follows this object's world height.
 */
using UnityEngine;

public class DepthMeter : MonoBehaviour
{
    public Transform currentMeter, targetMeter;
    public Floatation f;

    public float height0, meterSize;
    // Use this for initialization
    void Start()
    {
        f = GetComponent<Floatation>();
    }

    // Update is called once per frame
    void Update()
    {
        float target = f.targetDepth / -200;
        Vector3 lp = targetMeter.localPosition;
        // Example: a targetDepth of -100 gives target 0.5, which places the marker at height0
        // minus half of meterSize.
        lp.y = height0 - meterSize * target;
        targetMeter.localPosition = lp;

        float current = transform.position.y / -200;
        lp = currentMeter.localPosition;
        lp.y = height0 - meterSize * current;
        currentMeter.localPosition = lp;
    }
}
