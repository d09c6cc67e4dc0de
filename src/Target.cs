/*
 * Holds health for a damageable object and subtracts bulletDamage for each object tagged bullet
 * whose BulletScript is not flagged isEnemy, whether it arrives by collision or trigger. At zero
 * or below, the object drops loot if it has a LootDrop and then destroys itself; only the
 * collision path plays the hit sound.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
    public float health = 100f;
    public AudioSource hitsound;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("bullet"))
        {
            if (!collision.gameObject.GetComponent<BulletScript>().isEnemy)
            {
                health -= collision.gameObject.GetComponent<BulletScript>().bulletDamage;
                if (hitsound != null)
                {
                    // Heavier bullets lower the pitch: damage 20 gives a pitch between 0.8 and
                    // 1.0.
                    hitsound.pitch = 
                        UnityEngine.Random.Range(1f,1.2f) - collision.gameObject.GetComponent<BulletScript>().bulletDamage/100f;
                    hitsound.Play();
                }
                if (health <= 0F)
                {
                    if (gameObject.GetComponent<LootDrop>() != null)
                    {
                        // Loot appears half a unit up and one unit to either side, with ammo on
                        // the left and health on the right.
                        gameObject.GetComponent<LootDrop>().DropLoot(gameObject.transform.position + new Vector3(-1, 0.5F, 0), gameObject.transform.position + new Vector3(1, 0.5F, 0));
                    }

                    Destroy(gameObject);
                }
            }
            
        }
    }
    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("bullet"))
        {
            if (!collision.gameObject.GetComponent<BulletScript>().isEnemy)
            {
                health -= collision.gameObject.GetComponent<BulletScript>().bulletDamage;
                if (health <= 0F)
                {
                    if (gameObject.GetComponent<LootDrop>() != null)
                    {
                        gameObject.GetComponent<LootDrop>().DropLoot(gameObject.transform.position + new Vector3(-1, 0.5F, 0), gameObject.transform.position + new Vector3(1, 0.5F, 0));
                    }

                    Destroy(gameObject);
                }
            }

        }
    }
}
