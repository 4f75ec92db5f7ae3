/*
 * Moves and turns the player from a virtual joystick each frame while UsingJoystick is set, and
 * drives the Running and Cast animator parameters.
 */
using UnityEngine;

public class _player : MonoBehaviour {

    public static _player instance;

    public Animator animator;

    public bool UsingJoystick;
    public float moveSpeed;
    public VirtualJoystick joystick;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The Running flag follows UsingJoystick alone, not whether the stick is actually
        // deflected.
        if (UsingJoystick)
        {
            PoolInput();
            Move();
            animator.SetBool("Running", true);
        }
        else
        {
            animator.SetBool("Running", false);
        }
    }

    /// <summary>
    /// Reads the stick into the XZ plane and clamps its length to 1, so a full diagonal of (1, 1)
    /// becomes about (0.71, 0.71) instead of length 1.41.
    /// </summary>
    private Vector3 PoolInput()
    {
        Vector3 _directionVct = Vector3.zero;

        _directionVct.x = joystick.Horizontal();
        _directionVct.z = joystick.Vertical();

        if (_directionVct.magnitude > 1f)
            _directionVct.Normalize();

        return _directionVct;
    }
    
    private void Move()
    {
        // Moves along local forward, scaled by stick deflection; the heading is set afterwards, so
        // each step uses last frame's rotation. The heading is atan2(h, v) in degrees: stick right
        // (1, 0) gives 90, stick down (0, -1) gives 180.
        transform.Translate(Vector3.forward * moveSpeed * PoolInput().magnitude * Time.deltaTime);
        transform.eulerAngles = new Vector3(0, Mathf.Atan2(joystick.Horizontal(), joystick.Vertical()) * 180 / Mathf.PI,0);
    }
    
    public void _startCast()
    {
        animator.SetTrigger("Cast");
    }
}
