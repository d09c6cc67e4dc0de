using UnityEngine;

/// <summary>
/// Holds the weapons the player has picked up; keys 1 to 5 select one and Fire1 shoots it, one ammo a
/// shot.
/// </summary>
public class Weapon_Manager : MonoBehaviour
{
    public bool handgun;
    public bool shotgun;
    public bool autorifle;
    public bool railgun;
    public bool grenadelauncher;
    public GameObject[] bullets; //one bullet per weapon, in key order
    public float[] bulletDamage = { 20f, 60f, 15f, 100f, 80f }; //damage per weapon, in key order
    int selectedWeapon = -1; //no weapon yet
    PlayerResources playerResources;

    // Start is called before the first frame update
    void Start()
    {
        playerResources = GameObject.Find("Player").GetComponent<PlayerResources>();
    }

    // Update is called once per frame
    void Update()
    {
        bool[] unlocked = { handgun, shotgun, autorifle, railgun, grenadelauncher };
        for (int i = 0; i < unlocked.Length; i++)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1 + i) && unlocked[i]) //a locked weapon cant be selected
            {
                selectedWeapon = i;
            }
        }
        if (Input.GetButtonDown("Fire1") && selectedWeapon >= 0 && playerResources.ammo > 0)
        {
            playerResources.ammo -= 1; //uses one ammo
            playerResources.DisplayAmmo();
            GameObject bullet = Instantiate(bullets[selectedWeapon]);
            bullet.transform.position = transform.position;
            bullet.transform.rotation = transform.rotation; //flies where the player looks
            bullet.GetComponent<BulletScript>().isEnemy = false;
            bullet.GetComponent<BulletScript>().bulletDamage = bulletDamage[selectedWeapon];
        }
    }
}
