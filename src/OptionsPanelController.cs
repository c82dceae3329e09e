/*
 * Backs the options panel. Start sets each toggle from its saved preference, and each toggle
 * handler writes the new value, applies its effect and plays a click. The handlers only call
 * SetInt. The values are flushed to disk by PlayerPrefs.Save when the panel is closed. Other
 * buttons pass straight through to the purchase, rating and credits code.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsPanelController : MonoBehaviour {

    public Toggle musicToggle,
      soundToggle,
      batterySavingToggle,
      shadowToggle,
      weatherEffectsToggle;
    public Button rateButton,
      restorePurchasesButton;

    void Start() {

        // Music, sound, shadows and weather default to on, and battery saving defaults to off,
        // when no value has been saved yet.
        musicToggle.isOn = PlayerPrefs.GetInt(Constants.PrefKeyMusic, 1) == 1;
        soundToggle.isOn = PlayerPrefs.GetInt(Constants.PrefKeySound, 1) == 1;
        batterySavingToggle.isOn = PlayerPrefs.GetInt(Constants.PrefKeyBatterySaving, 0) == 1;
        shadowToggle.isOn = PlayerPrefs.GetInt(Constants.PrefKeyShadow, 1) == 1;
        weatherEffectsToggle.isOn = PlayerPrefs.GetInt(Constants.PrefKeyWeatherEffects, 1) == 1;
    }

    public void OnButtonCloseOptions() {
        // Flushes every preference the toggles set while the panel was open.
        PlayerPrefs.Save();
        Singleton<UIManager>.Instance.CloseOptions();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnToggleOptionMusic() {
        // The Toggle has already changed isOn when this handler runs, so isOn is the new state.
        PlayerPrefs.SetInt(Constants.PrefKeyMusic, musicToggle.isOn ? 1 : 0);

        if (!musicToggle.isOn) {
            Singleton<SoundManager>.Instance.StopBackgroundMusic();
        } else {
            Singleton<SoundManager>.Instance.ResumeBackgroundMusic();
        }

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnToggleOptionSound() {
        PlayerPrefs.SetInt(Constants.PrefKeySound, soundToggle.isOn ? 1 : 0);

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnToggleBatterySaving() {
        PlayerPrefs.SetInt(Constants.PrefKeyBatterySaving, batterySavingToggle.isOn ? 1 : 0);
        if (batterySavingToggle.isOn) {
            // With a vSyncCount of 2, a frame is shown every second vertical blank, so a 60 Hz
            // display runs at 30 fps. A count of 1 waits for every blank.
            QualitySettings.vSyncCount = 2;
        } else {
            //_60fps 
            QualitySettings.vSyncCount = 1;
        }

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnToggleShadow() {
        PlayerPrefs.SetInt(Constants.PrefKeyShadow, shadowToggle.isOn ? 1 : 0);
        if (shadowToggle.isOn) {
            // Shadows on selects quality level 6 and off selects 7. These are indices into the
            // project's quality settings list. Passing true also applies the expensive changes
            // right away.
            QualitySettings.SetQualityLevel(6, true);
        } else {
            QualitySettings.SetQualityLevel(7, true);
        }

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnToggleWeatherEffects() {
        PlayerPrefs.SetInt(Constants.PrefKeyWeatherEffects, weatherEffectsToggle.isOn ? 1 : 0);
        // Switching weather back on takes no immediate action here. Only switching it off stops
        // the current weather.
        if (!weatherEffectsToggle.isOn) {
            // StopWeather also stops the music, so music that was playing is started again.
            bool isMusicPlaying = Singleton<SoundManager>.Instance.musicSource.isPlaying;
            Singleton<WeatherManager>.Instance.StopWeather();
            if (isMusicPlaying) {
                Singleton<SoundManager>.Instance.ResumeBackgroundMusic();
            }
        }

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    /// <summary>
    /// Purchase flow and its result are handled by the Purchaser component on the game manager.
    /// </summary>
    public void OnButtonRemoveAds() {
        Singleton<GameManager>.Instance.GetComponent<Purchaser>().BuyRemoveAds();

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonRate() {
        GameManager.Instance.RateGame();

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    public void OnButtonCredits() {
        Singleton<UIManager>.Instance.ShowCredits();

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    /// <summary>
    /// Asks the Purchaser to restore earlier purchases, then plays the click.
    /// </summary>
    public void OnButtonRestorePurchases() {
        Singleton<GameManager>.Instance.GetComponent<Purchaser>().RestorePurchases();

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }
}
