/*
 * Moves the player on the ground plane with arrow or WASD keys and blocks each direction while it
 * is inside the matching boundary trigger. A jump runs frame by frame as a rise and then a fall,
 * and the object spins every frame. The four canMove flags are cleared on trigger enter and set
 * again on exit. Update and Jump share isGrounded and goingUp.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

    public float MoveSpeed;
    public float JumpSpeed;
    public float FallSpeed;
    public float JumpDistance;

    /// <summary>
    /// All of these start true; isGrounded being false means a jump is in progress, and goingUp
    /// selects its phase.
    /// </summary>
    private bool canMoveUp,canMoveDown,canMoveRight,canMoveLeft,isGrounded,goingUp;
    // Use this for initialization
	void Start () {
        canMoveUp = true;
        canMoveDown = true;
        canMoveRight = true;
        canMoveLeft = true;
        isGrounded = true;
        goingUp = true;
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKey(KeyCode.DownArrow) && canMoveDown || Input.GetKey(KeyCode.S) && canMoveDown)
        {
            // Each direction moves MoveSpeed units per second, so holding down and right at
            // MoveSpeed 5 covers about 7.07 units per second diagonally.
            transform.position += -1 * Vector3.forward * Time.deltaTime * MoveSpeed;
        }
        if (Input.GetKey(KeyCode.UpArrow) && canMoveUp || Input.GetKey(KeyCode.W) && canMoveUp)
        {
            transform.position += Vector3.forward * Time.deltaTime * MoveSpeed;
        }
        if (Input.GetKey(KeyCode.RightArrow) && canMoveRight || Input.GetKey(KeyCode.D) && canMoveRight)
        {
            transform.position += Vector3.right * Time.deltaTime * MoveSpeed;
        }
        if (Input.GetKey(KeyCode.LeftArrow) && canMoveLeft || Input.GetKey(KeyCode.A) && canMoveLeft)
        {
            transform.position += -1 * Vector3.right * Time.deltaTime * MoveSpeed;
        }

        // Space only starts a jump; Jump then advances it each frame until landing sets isGrounded
        // again.
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
        {
            isGrounded = false;
        }

        Jump();

        // Spins 270 degrees per second around local z, whatever the input.
        transform.Rotate(0, 0, 270 * Time.deltaTime);
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.collider.tag == "end")
        {
            canMoveDown = false;
        }
        if (col.collider.tag == "start")
        {
            canMoveUp = false;
        }
        if (col.collider.tag == "right")
        {
            canMoveRight = false;
        }
        if (col.collider.tag == "left")
        {
            canMoveLeft = false;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.collider.tag == "end")
        {
            canMoveDown = true;
        }
        if (col.collider.tag == "start")
        {
            canMoveUp = true;
        }
        if (col.collider.tag == "right")
        {
            canMoveRight = true;
        }
        if (col.collider.tag == "left")
        {
            canMoveLeft = true;
        }
    }

    /// <summary>
    /// Rises until y is within 0.1 of JumpDistance or past it, then falls until within 0.1 of 1 or
    /// below it, and snaps to y = 1.
    /// </summary>
    void Jump()
    {
        // Captured before any movement, so landing snaps to the current x and z at height 1.
        Vector3 temp = new Vector3(transform.position.x, 1f, transform.position.z); 
        if (!isGrounded)
        {
            if (goingUp)
            {
                transform.position += Vector3.up * JumpSpeed * Time.deltaTime;
                // Switches to falling once y is within 0.1 below JumpDistance or above it; with
                // JumpDistance 3 it turns at y 2.9.
                if (JumpDistance - transform.position.y < 0.1f)
                {
                    goingUp = false;
                }
            }
            else
            {
                transform.position += Vector3.down * FallSpeed * Time.deltaTime;
                if (transform.position.y - 1f < 0.1f)
                {
                    goingUp = true;
                    isGrounded = true;
                    transform.position = temp;
                }
            }
        }
    }
}
