/*
 * Moves a character from a virtual joystick each frame and switches the Moving and Running
 * animator flags with joystick.nejc; bethune is a toggle cleared at Start.
 */
using UnityEngine;

public class trevor : MonoBehaviour
{
    public VirtualJoystick joystick;
    public Animator animator;
    public float moveSpeed;
    public bool bethune;
    private void Start()
    {
        bethune = false;
    }
    // Update is called once per frame
    void Update()
    {
        PoolInput();
        Move();
    }
    public void setbethune()
    {
        if (bethune == true)
        {
            bethune = false;
        }
        else
        {
            bethune = true;
        }
    }
    void Move()
    {
        if (joystick.nejc)
        {
            animator.SetBool("Moving", true);
            animator.SetBool("Running", true);
            // Moves along the local forward axis using the heading from the previous moving frame,
            // because rotation is set afterwards.
            transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
           

            // Yaw in degrees comes from Atan2(h, v): h=1, v=0 gives 90 (facing +x), and h=0, v=1
            // gives 0 (facing +z).
            transform.eulerAngles = new Vector3(0, Mathf.Atan2(joystick.Horizontal(), joystick.Vertical()) * 180 / Mathf.PI, 0);
        }
        else
        {
            animator.SetBool("Moving", false);
            animator.SetBool("Running", false);
        }
    }
    Vector3 PoolInput()
    {
        Vector3 direction = Vector3.zero;
        direction.x = joystick.Horizontal();
        direction.z = joystick.Vertical();

        // Clamps to unit length, so (1, 0, 1) becomes about (0.707, 0, 0.707).
        if (direction.magnitude > 1f)
        {
            direction.Normalize();
        }

        return direction;
    }
}
