/*
 * Escape switches between paused, where timeScale is 0 and the cursor is free, and play, which
 * restores both and hides both panels. Start briefly activates the options pane while its
 * SoundMixerControls pushes the saved volumes to the mixer, then hides it. toggleVolumeOptions
 * swaps between the pause menu and the options pane, and optionPanelStatus records which one is
 * showing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public bool paused = false;
    public GameObject pauseMenu;
    public GameObject optionPane;
    private bool optionPanelStatus;

    // Start is called before the first frame update
    void Start()
    {
        optionPane.SetActive(true);
        optionPane.GetComponent<SoundMixerControls>().UpdateSoundOptions();
        pauseMenu.SetActive(false);
        optionPane.SetActive(false);
        optionPanelStatus = false;
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Once the player is dead, Escape cannot resume and calls Pause again instead.
            if (paused && !GameObject.Find("Player").GetComponent<PlayerResources>().isDead)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }
    //resume
    public void Resume()
    {
        optionPane.SetActive(false);
        optionPanelStatus = false;
        pauseMenu.SetActive(false);
        Time.timeScale = 1f;
        paused = false;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    //Pause
    public void Pause()
    {
        pauseMenu.SetActive(true);
        Time.timeScale = 0f;
        paused = true;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
    //Return Back to Menu
    public void MainMenu()
    {
        // The time scale is reset before loading so the menu scene does not start frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Menu");
    }
    //Open Options Settings
    public void toggleVolumeOptions(){
        if (optionPanelStatus)
        {
            pauseMenu.SetActive(true);
            optionPane.SetActive(false);
            optionPanelStatus = false;
        }
        else
        {
            pauseMenu.SetActive(false);
            optionPane.SetActive(true);
            optionPanelStatus = true;
        }
    }
}
