using UnityEngine;

/// <summary>
/// A bullet flies along its forward; anything solid stops it, and an enemy bullet that hits the player
/// hurts the player.
/// </summary>
public class BulletScript : MonoBehaviour
{
    public bool isEnemy;
    public float bulletDamage = 10f;
    public float speed = 20f;
    public float lifeTime = 3f; //seconds before a bullet that hits nothing is gone

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime; //flies forward
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (isEnemy && collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<PlayerResources>().TakeDamage(bulletDamage); //hurts the player
        }
        Destroy(gameObject); //gone on hitting anything solid
    }
}
