using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the player's health, ammo and survival time, and the per-level high scores saved in
/// PlayerPrefs.
/// </summary>
public class PlayerResources : MonoBehaviour //focuses on health ammo time
{
    public float ammo = 100f;
    public float health = 100f;
    public float maxAmmo = 250f;
    public float maxHealth = 100f;
    public bool isDead = false;
    public float time = 0;
    int minutes;
    int seconds;
    public float highScoreTown;
    public float highScoreFactory;

    private void Update() {
        if(!isDead)
        {
            time += Time.deltaTime;
            // e.g. time 125.7 gives 2 minutes and 5 seconds.
            seconds = (int)time%60;
            minutes = (int)time/60;
            DisplayTime();
        }
    }
    /// <summary>
    /// Only scenes named Town or Factory load a high score; in other scenes both stay 0.
    /// </summary>
    private void Start() //when player spawns in
    {
        if (SceneManager.GetActiveScene().name == "Town") //loads the stored highscore of the current level
        {
            highScoreTown = PlayerPrefs.GetFloat("HighScoreTown", 0f);
        }
        else if (SceneManager.GetActiveScene().name == "Factory")
        {
            highScoreFactory = PlayerPrefs.GetFloat("HighScoreFactory", 0f);
        }
        // The Animator stays off until TakeDamage turns it on for the death animation.
        gameObject.GetComponent<Animator>().enabled = false; //sets the player to slanted up position
    }

        public void DisplayAmmo() //updates ammo UI with current ammo
    {
        GameObject.Find("AmmoText").GetComponent<Text>().text = "" + ammo;
    }

    public void DisplayHealth() //updates health UI with current health
    {
        GameObject.Find("HealthText").GetComponent<Text>().text = "" + health;
    }

    /// <summary>
    /// Seconds below 10 get a leading zero, e.g. 2:05.
    /// </summary>
    public void DisplayTime()//this uses the int conversions to convert time into minutes and seconds
    {
        if(seconds < 10){
            GameObject.Find("Timer").GetComponent<Text>().text = "" + minutes + ":0" + seconds;
        }
        else{
            GameObject.Find("Timer").GetComponent<Text>().text = "" + minutes + ":" + seconds;
        }
        
    }

    public void TakeDamage(float damage) //tells player how much damage to take
    {
        if (isDead) return; //a dead player takes no more hits
        health -= damage;
        gameObject.GetComponent<Player_Audio_Manager>().PlayGruntSound(); //plays a sound
        if (health <= 0F)
        {
            if (SceneManager.GetActiveScene().name == "Town") //each level keeps its own highscore
            {
                ShowDeathText(highScoreTown, "HighScoreTown");
            }
            else if (SceneManager.GetActiveScene().name == "Factory")
            {
                ShowDeathText(highScoreFactory, "HighScoreFactory");
            }
            
            isDead = true;
            StartCoroutine(waitForAnim());
            gameObject.GetComponent<Player_Movement>().speed = 0; //disable player movement
            gameObject.GetComponent<Rigidbody>().isKinematic = false; //makes player able to be affected by rigidbody forces
            gameObject.GetComponent<Animator>().enabled = true; //plays death animation
            // Destroying WeaponManager stops shooting, and later weapon pickups can no longer find
            // it.
            Destroy(GameObject.Find("WeaponManager")); //destroys the weapon manager so cant shoot
            health = 0; //sets health to zero so cant go into minus hp
            DisplayHealth(); //updates health UI

        }
        DisplayHealth();
    }
    void ShowDeathText(float highScore, string highScoreKey) //shows the players time and saves it if it beats the highscore of the level
    {
        // Strictly greater, so tying the old score is not a new high score. The old score shows as
        // m:ss, e.g. 95.4 as 1:35.
        if (time > highScore)
        {
            PlayerPrefs.SetFloat(highScoreKey , time); 
            if(seconds < 10){
                GameObject.Find("DeathText").GetComponent<Text>().text = "Your time was: "+minutes+":0"+seconds+"\nA new highscore!"; //sets the death text with the players time converted into minutes and seconds with time formating
            }
            else{
                GameObject.Find("DeathText").GetComponent<Text>().text = "Your time was: "+minutes+":"+seconds+"\nA new highscore!";
            }
        }
        else if(seconds < 10){
            GameObject.Find("DeathText").GetComponent<Text>().text = "Your time was: "+minutes+":0"+seconds+"\nYour highscore was: "+(int)highScore/60+":"+((int)highScore%60).ToString("00");
        }
        else{
            GameObject.Find("DeathText").GetComponent<Text>().text = "Your time was: "+minutes+":"+seconds+"\nYour highscore was: "+(int)highScore/60+":"+((int)highScore%60).ToString("00");
        }
    }
    /// <summary>
    /// After one second it opens the pause menu and removes the Resume and Volume buttons so a dead
    /// player cannot resume.
    /// </summary>
    IEnumerator waitForAnim(){//pauses and delete buttons when dead so cant resume
            yield return new WaitForSeconds(1);
            // Needs an object named Canvas that holds PauseMenu.
            GameObject.Find("Canvas").GetComponent<PauseMenu>().Pause();
            Destroy(GameObject.Find("Resume"));
            Destroy(GameObject.Find("Volume"));
    }
}
