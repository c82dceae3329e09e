/*
 * On start, initializes Unity Ads with the Android game id and the test mode flag, but only when
 * ads are supported and not already initialized.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsInitializer : MonoBehaviour
{
    [SerializeField]
    bool isTestMode;
    [SerializeField]
    string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField]
    string iOSGameId = "YOUR_IOS_GAME_ID";

    void Start()
    {
        string gameId = this.androidGameId;
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId, this.isTestMode);
        }
    }
}
