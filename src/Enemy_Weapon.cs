using UnityEngine;

/// <summary>
/// The enemy's gun; EnemyAI calls Shoot every frame while it attacks, and it fires at most once per
/// fireInterval.
/// </summary>
public class Enemy_Weapon : MonoBehaviour
{
    public GameObject bullet;
    public float fireInterval = 1f; //seconds between shots
    float cooldown;

    // Update is called once per frame
    void Update()
    {
        cooldown -= Time.deltaTime;
    }
    public void Shoot()
    {
        if (cooldown <= 0f)
        {
            GameObject shot = Instantiate(bullet);
            shot.transform.position = transform.position;
            shot.transform.rotation = transform.rotation; //fires the way the enemy faces
            shot.GetComponent<BulletScript>().isEnemy = true;
            cooldown = fireInterval;
        }
    }
}
