using UnityEngine;

public class Pickups_Display : MonoBehaviour
{
    public Sprite pickupSprite; //sprite to be displayed
    public bool despawns; // if i can be culled
    public float pickupDuration = 4f; //how long to display sprite

    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = pickupSprite;
    }

    // Update is called once per frame
    void Update()
    {
        pickupDuration -= Time.deltaTime;
        // The countdown keeps running when despawns is false, but such sprites are never removed.
        if (pickupDuration < 0f && despawns) //will only delete the sprite if despawns is true
        {
            Destroy(gameObject);
        }
        // Using -Vector3.up as the up direction turns the sprite to face the player.
        transform.LookAt(GameObject.Find("Player").transform.position, -Vector3.up); //faces the player
    }
}
