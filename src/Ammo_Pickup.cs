/*
 * Trigger pickup that adds ammoWorth to the touching player's ammo, caps it at maxAmmo, then plays
 * a sound, refreshes the ammo display and removes itself.
 */
using UnityEngine;

public class Ammo_Pickup : MonoBehaviour
{
    public float ammoWorth = 10;
    private void OnTriggerEnter(Collider other)
    {
        // A player already at maxAmmo leaves the pickup in place for later.
        if (other.gameObject.CompareTag("Player") && other.gameObject.GetComponent<PlayerResources>().ammo < other.gameObject.GetComponent<PlayerResources>().maxAmmo)
        {
                other.gameObject.GetComponent<PlayerResources>().ammo += ammoWorth; //adds extra ammo
                // Example: ammo 245 plus worth 10 gives 255, which is clamped to a max of 250.
                if (other.gameObject.GetComponent<PlayerResources>().ammo > other.gameObject.GetComponent<PlayerResources>().maxAmmo) //sets maximum ammo
                {
                    other.gameObject.GetComponent<PlayerResources>().ammo = other.gameObject.GetComponent<PlayerResources>().maxAmmo;
                }
        other.gameObject.GetComponent<Player_Audio_Manager>().PlayAmmoSound(); //plays pickup sound
                other.gameObject.GetComponent<PlayerResources>().DisplayAmmo();
                Destroy(gameObject);
        }
    }
}
