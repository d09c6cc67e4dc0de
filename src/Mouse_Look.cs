using UnityEngine;

public class Mouse_Look : MonoBehaviour //camera 
{
    public float mouseSensitivity = 250f;
    public Transform playerBody;
    float xRotation = 0f;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked; //cursor is locked to center of screen
        Cursor.visible = false; //and invisible
        // Replaces the inspector default with the saved value; a key that was never saved reads 150,
        // the value Mouse_Sensitivity stores for an unset sensitivity.
        mouseSensitivity = PlayerPrefs.GetFloat("mouseSensitivity", 150f);
    }

    // Update is called once per frame
    void Update()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime; //mouse movement stuff
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

        xRotation -= mouseY;
        // Pitch is clamped between straight up and straight down; yaw turns the whole body instead
        // of the camera.
        xRotation = Mathf.Clamp(xRotation, -90f, 90f); //cant rotate all the way up or down

        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f); //rotates player camera
        playerBody.Rotate(Vector3.up * mouseX); //rotates player body
    }
}
