/*
 * Settings control that shows the slider's value every frame and saves it under the
 * mouseSensitivity key only when ApplyMouseSensitivity is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mouse_Sensitivity : MonoBehaviour
{
    public Text mouseSensitivityText;
    public Slider Slider;
    float mouseSensitivity;

    // Start is called before the first frame update
    void Start()
    {
        // An unset key reads 0, so it is seeded with 150 before the slider is filled; a saved 0 is
        // replaced the same way.
        if (PlayerPrefs.GetFloat("mouseSensitivity") == 0f)
        {
            PlayerPrefs.SetFloat("mouseSensitivity", 150f);
        }
        
        Slider.SetValueWithoutNotify(PlayerPrefs.GetFloat("mouseSensitivity"));
        
        
        
    }

    // Update is called once per frame
    void Update()
    {        
        mouseSensitivity = Slider.value;
        mouseSensitivityText.GetComponent<Text>().text = mouseSensitivity.ToString();

    }
    public void ApplyMouseSensitivity()
    {
        PlayerPrefs.SetFloat("mouseSensitivity", mouseSensitivity);
    }
}
