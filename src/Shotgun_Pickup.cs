using UnityEngine;

public class Shotgun_Pickup : MonoBehaviour
{
    private void OnTriggerEnter(Collider other) //checks for a collision with an object with the tag player
    {
        if (other.CompareTag("Player"))
        {
            other.gameObject.GetComponent<Player_Audio_Manager>().PlayWeaponSound(); //plays pickup sound
            // Sets only the unlock flag. Find returns null once WeaponManager is destroyed at
            // player death.
            GameObject.Find("WeaponManager").GetComponent<Weapon_Manager>().shotgun = true; //gives player the weapon
            Destroy(this.gameObject); //destroys itself so cant be picked up again
        }
    }
}
