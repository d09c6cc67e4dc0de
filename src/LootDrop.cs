/*
 * Spawns one copy of the ammo prefab and one of the health prefab at the two given world
 * positions, each with no parent.
 */
using UnityEngine;

public class LootDrop : MonoBehaviour
{
    public GameObject ammoDrop;
    public GameObject healthDrop;
    public void DropLoot(Vector3 ammoPos, Vector3 healthPos)
    {
        GameObject instAmmo = Instantiate(ammoDrop);
        GameObject instHealth = Instantiate(healthDrop);
        instAmmo.transform.position = ammoPos;
        instHealth.transform.position = healthPos;
        instAmmo.transform.parent = null;
        instHealth.transform.parent = null;
        
    }
    
}
