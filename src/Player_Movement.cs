using UnityEngine;

public class Player_Movement : MonoBehaviour
{
    public CharacterController controller;
    public float speed = 12f;
    public float gravity = -9.81f;
    public Transform groundCheck;
    public float groundDistance = 0.4f;
    public LayerMask groundMask;
    public float jumpHeight = 1f;
    Vector3 velocity; //sets velocity
    bool isGrounded; //var to check if player is grounded

    // Update is called once per frame
    void Update()
    {
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask); //sees if touching ground

        if(isGrounded && velocity.y < 0){
            // A small downward pull instead of 0 keeps the controller pressed down so the ground
            // check stays true.
            velocity.y = -2f; //keeps player in ground
        }

        float x = Input.GetAxis("Horizontal"); //allows for a/d and left/right
        float z = Input.GetAxis("Vertical"); //allows for w/s and up/down

        Vector3 move = transform.right * x + transform.forward * z; //sets movement

        controller.Move(velocity * Time.deltaTime); //applys gravity
        controller.Move(move * speed * Time.deltaTime); //moves player around

        if(Input.GetButtonDown("Jump") && isGrounded) //allows player to jump if pressed and if grounded
        {
            // From v² = 2gh: jumpHeight 1 and gravity -9.81 give about 4.43 units per second.
            velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity); //jump velocity = root of jumpHeight * -2 * gravity
        }

        // Gravity is added after moving, so a jump takes effect in the next frame's Move.
        velocity.y += gravity * Time.deltaTime;

    }
}
