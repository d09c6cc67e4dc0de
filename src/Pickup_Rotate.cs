using UnityEngine;

public class Pickup_Rotate : MonoBehaviour //item to make pick up rotate in the world
{
    public float xRotSpeed = 0;
    public float yRotSpeed = 0;
    public float zRotSpeed = 0;

    float xRot = 0;
    float yRot = 0;
    float zRot = 0;
    // Update is called once per frame
    void Update()
    {
        xRot += Time.deltaTime * xRotSpeed;
        yRot += Time.deltaTime * yRotSpeed;
        zRot += Time.deltaTime * zRotSpeed;

        // Each angle wraps back to 0 past 360 so the accumulators stay small; Euler angles repeat
        // every 360 degrees.
        if(xRot > 360){
            xRot = 0;
        }
        if(yRot > 360){
            yRot = 0;
        }
        if(zRot > 360){
            zRot = 0;
        }

        gameObject.transform.localRotation = Quaternion.Euler(xRot, yRot, zRot);
    }
}
