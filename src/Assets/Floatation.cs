/*
 * Steers the boat's CharacterController from three RotateDial controls: depthDial gives
 * targetDepth, throttle gives a rounded speed step, and rudder gives the turn. Vertical speed
 * springs toward targetDepth, and forward speed ramps toward currentSpeed*baseSpeed at acc per
 * second. Collisions drain integrity, which turns the light red below 30 and reloads the map level
 * at zero or below.
 */
using UnityEngine;

public class Floatation : MonoBehaviour {

	public float targetDepth = 0f;
	private float depthSpeed = 0f;
	private float maxForce = 1f;
	public int currentSpeed;
	public float baseSpeed = 2f;
	private float forwardSpeed;
	private float currentForward = 0;
	public float acc = 1f;
	public RotateDial rudder;
	public RotateDial depthDial;
	public RotateDial throttle;
    public Light l;

	float rotationSpeed = 31.415f;

    public float damageThreshold = 1f;
    public float maxDamageThreshold = 8f;
    public int minDamage = 5, maxDamage = 20;
    /// <summary>
    /// Starts at 3*maxHit, which is 60.
    /// </summary>
    int integrity = 3*maxHit;

    const int maxHit = 20;

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        targetDepth = depthDial.GetValue();
        currentSpeed = Mathf.RoundToInt(throttle.GetValue());
        CharacterController cc = GetComponent<CharacterController>();
        Vector3 move = Vector3.zero;

        // Spring acceleration toward the target depth, capped at plus or minus maxForce per second
        // squared.
        float force = Mathf.Clamp(targetDepth - transform.position.y, -maxForce,maxForce);
        depthSpeed += force * Time.deltaTime;
        if (Mathf.Abs(targetDepth - transform.position.y) < 2)
        {
            // Within 2 units of the target, vertical velocity is multiplied by 0.4 per second, so
            // the boat settles instead of oscillating around the target.
            depthSpeed *= Mathf.Pow(0.4f, Time.deltaTime) ;
        }
        move.y += depthSpeed * Time.deltaTime;
        

        forwardSpeed = currentSpeed*baseSpeed;
        if (currentForward < forwardSpeed)
        {
            currentForward += acc * Time.deltaTime;
        }
        else
        {
            currentForward -= acc * Time.deltaTime;
        }
        move += transform.forward*currentForward*Time.deltaTime;
        // The turn rate scales with forward speed up to baseSpeed, so a stopped boat cannot turn
        // and reversing flips the rudder's direction.
        float rotOut = Mathf.Clamp(currentForward / baseSpeed,-1,1);
        transform.Rotate(0,rotationSpeed*rotOut*rudder.GetValue()*Time.deltaTime,0);

        
        cc.Move(move);
    }

    void OnControllerColliderHit (ControllerColliderHit h)
    {
        Debug.Log(h.collider.gameObject.name);
        if (h.collider.GetComponent<SharkMove>() != null)
        {
            integrity--;
            Debug.Log(integrity);
        }
        else
        {
            Vector3 vel = transform.forward * currentForward + Vector3.up * depthSpeed;
            float scaledDmg = -Vector3.Dot(h.normal, vel);
            Debug.Log(scaledDmg);
            if (scaledDmg > damageThreshold)
            {
                // Example with the defaults: an impact speed of 3.8 gives alpha (3.8-1)/7 = 0.4
                // and damage 0.4*15+5 = 11; speeds above 8 exceed maxDamage.
                float alpha = (scaledDmg - damageThreshold) / (maxDamageThreshold - damageThreshold);
                int damage = Mathf.RoundToInt(alpha * (maxDamage - minDamage) + minDamage);
                integrity-= damage;
                audio.Play();
            }
        }
        if (integrity < 30) { l.color = Color.red; }
        if (integrity <= 0)
        {
            Application.LoadLevel("map");
        }

        if (Vector3.Dot(h.normal, Vector3.up) > 0.3 && depthSpeed < 0)
        {
            depthSpeed = 0;
        }
        if (Vector3.Dot(h.normal, Vector3.down) > 0.3 && depthSpeed > 0)
        {
            
            depthSpeed = 0;
        }
        currentForward = 0;
    }
}
