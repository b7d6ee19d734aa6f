/*
 * Keeps a settings panel alive across scene loads and applies its slider values. SaveChanges
 * copies the sliders into static fields, sets the quality level, calls Localise on the language
 * object, then toggles the panel shut; UpdateFlag shows the flag picked by the language slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour {
    public GameObject settingsPanel;

    public static float soundVolume = 100, musicVolume = 100;

    public Language language;

    private bool open;

    public static int lang;

    public Slider graphicSlider;
    public Slider langSlider;
    public Slider soundSlider;
    public Slider musicSlider;

    public GameObject[] flags;

    private void Awake () {
        DontDestroyOnLoad(gameObject);
    }

    public void SettingsTrigger () {
        if(open){
            open = false;
            settingsPanel.SetActive(false);
        } else {
            open = true;
            settingsPanel.SetActive(true);
        }
    }

    public void SaveChanges () {
        soundVolume = soundSlider.value;
        musicVolume = musicSlider.value;
        // CeilToInt rounds up, so a slider value of 1.2 gives 2; UpdateFlag reads the same slider
        // and subtracts 1 to index flags.
        lang = Mathf.CeilToInt(langSlider.value);

        QualitySettings.SetQualityLevel(Mathf.CeilToInt(graphicSlider.value)); 

        language.Localise();
        SettingsTrigger();
    }

    public void UpdateFlag () {
        for(int i = 0; i < flags.Length; i++){
            if(flags[i] == flags[(Mathf.CeilToInt(langSlider.value)-1)]){
                flags[i].SetActive(true);
            }else{
                flags[i].SetActive(false);
            }
        }
    }
}
