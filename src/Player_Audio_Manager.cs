using UnityEngine;

/// <summary>
/// One AudioSource per player event; Play restarts its source, so a quick repeat cuts off the sound
/// already playing.
/// </summary>
public class Player_Audio_Manager : MonoBehaviour
{
    public AudioSource ammoSound;
    public AudioSource medkitSound;
    public AudioSource grunt;
    public AudioSource medkitOverheal;
    public AudioSource weaponSound;

    public void PlayAmmoSound() //plays the ammoSound
    {
        ammoSound.Play();
    }

    public void PlayMedkitSound() //plays the medkit sound
    {
        medkitSound.Play();
    }
    
    public void PlayMedkitOverhealSound() //plays the medkit overheal sound
    {
        medkitOverheal.Play();
    }

    public void PlayGruntSound() //plays the grunt sound
    {
        grunt.Play();
    }

    public void PlayWeaponSound() //plays the weapon sound
    {
        weaponSound.Play();
    }
}
