/*
 * Starts rain or snow by chance. Each Start call first clears any current effect and stops
 * background music through StopWeather. Then, if weather effects are enabled, it rolls a random
 * value and instantiates the effect under the UI weather canvas. It returns whether an effect was
 * created.
 */
using UnityEngine;

public class WeatherManager : Singleton<WeatherManager>
{
	public GameObject snowParticlePrefab;
	public GameObject rainParticlePrefab;

	protected WeatherManager()
	{
	}

    public bool StartRainyWeather(float chanceOfRain)
    {
        StopWeather();

        // With weather effects off in the options, the sky stays clear.
        if (PlayerPrefs.GetInt(Constants.PrefKeyWeatherEffects, 1) == 0)
        {
            return false;
        }

        var randomValue = Random.Range(0f, 1f);
        // A value from 0 to 1 below the chance starts rain, so a chance of 0.3 rains about 30
        // percent of the time and a chance of 0 never does.
        if (randomValue < chanceOfRain)
        { 
            var weatherPanel = Instantiate(rainParticlePrefab);
            weatherPanel.transform.SetParent(Singleton<UIManager>.Instance.weatherCanvas.transform);
            weatherPanel.transform.localScale = new Vector3(1, 1, 1);
            // The copy's local position is taken from the prefab's own position.
            weatherPanel.transform.localPosition = rainParticlePrefab.transform.position;
            // Naming the copy after the prefab lets StopWeather find it with GameObject.Find.
            weatherPanel.name = rainParticlePrefab.name;

            return true;
        }
        else
        {
            return false;
        }
    }

    public bool StartSnowyWeather(float chanceOfSnow)
    {
        StopWeather();

        if (PlayerPrefs.GetInt(Constants.PrefKeyWeatherEffects, 1) == 0)
        {
            return false;
        }

        var randomValue = Random.Range(0f, 1f);
        if (randomValue < chanceOfSnow)
        {      
            var weatherPanel = Instantiate(snowParticlePrefab);   
            weatherPanel.transform.SetParent(Singleton<UIManager>.Instance.weatherCanvas.transform);
            weatherPanel.transform.localScale = new Vector3(1, 1, 1);
            weatherPanel.transform.localPosition = snowParticlePrefab.transform.position;
            weatherPanel.name = snowParticlePrefab.name;

            return true;
        }
        else
        {
            return false;
        }
    }

    public void StopWeather()
    {
		var snowPanel = GameObject.Find(snowParticlePrefab.name);
		if (snowPanel != null)
		{
			Destroy(snowPanel);
			snowPanel = null;
		}	

		var rainPanel = GameObject.Find(rainParticlePrefab.name);
		if (rainPanel != null)
		{
			Destroy(rainPanel);
			rainPanel = null;
		}

        Singleton<SoundManager>.Instance.StopBackgroundMusic();
    }
}
