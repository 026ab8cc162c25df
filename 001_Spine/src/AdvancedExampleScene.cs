/*
 * Drives one interstitial ad cycle through a chain of callbacks: Start registers handlers and
 * opens a session, the session callback caches an ad at interstitialLocation, the cache callback
 * waits interstitialDelay seconds and shows it, and the hide callback waits again and loads
 * nextScene. Game time is frozen from show until hide. Every failure goes to one error handler
 * that only logs, so no later step of the chain runs.
 */
using UnityEngine;
using System.Collections;
using UnityCloud;
using UnityCloudInternal;

public class AdvancedExampleScene : MonoBehaviour
{
    public string   nextScene = "AdvancedNextScene";
    public string   interstitialLocation = "Level 1";
    public float    interstitialDelay = 1;

    // Use this for initialization
    void Start()
    {
        Debug.Log("Loading UnityCloud v" + Cloud.version);

        // Handlers are assigned before StartSession is called so each stage of the chain already
        // has a receiver.
        AdsComponent.onStartSessionSuccess = OnCloudStartSession;
        AdsComponent.onStartSessionError = OnCloudError;
        AdsComponent.onCacheInterstitialSuccess = OnCloudCacheInterstitial;
        AdsComponent.onCacheInterstitialError = OnCloudError;
        AdsComponent.onShowInterstitialSuccess = OnCloudShowInterstitial;
        AdsComponent.onShowInterstitialError = OnCloudError;
        AdsComponent.onHideInterstitialSuccess = OnCloudHideInterstitial;
        AdsComponent.onHideInterstitialError = OnCloudError;

        AdsComponent.StartSession();
    }
    
    void OnCloudStartSession()
    {
        Debug.Log("Cloud session started");

        AdsComponent.CacheInterstitial(interstitialLocation);
    }
    
    void OnCloudCacheInterstitial(string id)
    {
        Debug.Log("Interstitial cached: " + id);

        StartCoroutine(ShowInterstitial());
    }

    IEnumerator ShowInterstitial()
    {
        yield return new WaitForSeconds(interstitialDelay);

        AdsComponent.ShowInterstitial(interstitialLocation);
    }
    
    void OnCloudShowInterstitial(string id)
    {
        Debug.Log("Interstitial shown: " + id);

        Time.timeScale = 0;
    }

    void OnCloudHideInterstitial(string id)
    {
        Debug.Log("Interstitial hidden: " + id);

        // Time must be back at 1 before LoadNextScene runs, because WaitForSeconds counts scaled
        // time and would never finish at a scale of 0.
        Time.timeScale = 1;

        StartCoroutine(LoadNextScene());
    }

    IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(interstitialDelay);

        yield return Application.LoadLevelAsync(nextScene);
    }

    void OnCloudError(System.Exception error)
    {
        Debug.LogError("Cloud error: " + error);
    }
}
