using UnityEngine;

public class Health_Pickup : MonoBehaviour//health item script
{
    public float healthWorth = 10;
    public bool canBePickedAtMax;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player")) //checks for player
        {
            // Below max it heals and caps at maxHealth, e.g. 95 plus 10 becomes 100.
            if (other.gameObject.GetComponent<PlayerResources>().health < other.gameObject.GetComponent<PlayerResources>().maxHealth) //if the player doesnt have max health
            {
                other.gameObject.GetComponent<PlayerResources>().health += healthWorth; //heal player
                if (other.gameObject.GetComponent<PlayerResources>().health > other.gameObject.GetComponent<PlayerResources>().maxHealth) //cap player health
                {
                    other.gameObject.GetComponent<PlayerResources>().health = other.gameObject.GetComponent<PlayerResources>().maxHealth;
                }
                other.gameObject.GetComponent<Player_Audio_Manager>().PlayMedkitSound(); //play pickup sound
                other.gameObject.GetComponent<PlayerResources>().DisplayHealth(); //displays player health
                Destroy(gameObject);
            }
            // Only a player already at max gets the overheal, and only with canBePickedAtMax.
            else if (other.gameObject.GetComponent<PlayerResources>().health >= other.gameObject.GetComponent<PlayerResources>().maxHealth && canBePickedAtMax)
            {
                other.gameObject.GetComponent<Player_Audio_Manager>().PlayMedkitOverhealSound();
                other.gameObject.GetComponent<PlayerResources>().health += 1;
                other.gameObject.GetComponent<PlayerResources>().DisplayHealth(); //displays player health
                Destroy(gameObject);
            }
        }
    }
}
