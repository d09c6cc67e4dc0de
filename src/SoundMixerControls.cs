/*
 * Copies three volume sliders into their labels every frame. ApplySoundOptions saves each value to
 * PlayerPrefs and sets the matching exposed AudioMixer parameter from it. UpdateSoundOptions
 * reapplies the stored values to the mixer without touching the sliders. Start loads the stored
 * values into the sliders without firing their change events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SoundMixerControls : MonoBehaviour
{
    public Text musicVolumeText;
    public Text gunshotVolumeText;
    public Text SFXVolumeText;
    public Slider musicSlider;
    public Slider gunshotSlider;
    public Slider SFXSlider;
    float musicVolume;
    float gunshotVolume;
    float SFXVolume;
    public AudioMixer soundmixer;

    // Start is called before the first frame update
    void Start()
    {
        // Keys that were never saved read 0, so on a first run every slider starts at 0.
        musicSlider.SetValueWithoutNotify(PlayerPrefs.GetFloat("musicVolume"));
        gunshotSlider.SetValueWithoutNotify(PlayerPrefs.GetFloat("gunshotVolume"));
        SFXSlider.SetValueWithoutNotify(PlayerPrefs.GetFloat("SFXVolume"));
        
    }

    // Update is called once per frame
    void Update()
    {
        musicVolume = musicSlider.value;
        musicVolumeText.GetComponent<Text>().text = musicVolume.ToString();

        gunshotVolume = gunshotSlider.value;
        gunshotVolumeText.GetComponent<Text>().text = gunshotVolume.ToString();

        SFXVolume = SFXSlider.value;
        SFXVolumeText.GetComponent<Text>().text = SFXVolume.ToString();
    }

    //update vars
    public void ApplySoundOptions()
    {
        // The values come from the last Update, so Apply stores what the sliders held on the
        // previous frame.
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
        soundmixer.SetFloat("Music", PlayerPrefs.GetFloat("musicVolume"));

        PlayerPrefs.SetFloat("gunshotVolume", gunshotVolume);
        soundmixer.SetFloat("Gunshots", PlayerPrefs.GetFloat("gunshotVolume"));

        PlayerPrefs.SetFloat("SFXVolume", SFXVolume);
        soundmixer.SetFloat("SFX", PlayerPrefs.GetFloat("SFXVolume"));
    }

    public void UpdateSoundOptions()
    {
        // PauseMenu calls this at scene start so the mixer matches the saved settings before the
        // options pane is ever shown.
        soundmixer.SetFloat("Music", PlayerPrefs.GetFloat("musicVolume"));
        soundmixer.SetFloat("Gunshots", PlayerPrefs.GetFloat("gunshotVolume"));
        soundmixer.SetFloat("SFX", PlayerPrefs.GetFloat("SFXVolume"));
    }
}
