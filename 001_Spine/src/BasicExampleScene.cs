/*
 * Shows an interstitial as soon as the scene starts and, once it is hidden, waits
 * interstitialDelay seconds and loads nextScene; only the hide callback is registered, so no other
 * outcome triggers anything here.
 */
using UnityEngine;
using System.Collections;
using UnityCloudInternal;

public class BasicExampleScene : MonoBehaviour
{
    public string   nextScene = "BasicNextScene";
    public string   interstitialLocation = "Level 1";
    public float    interstitialDelay = 1;

    // Use this for initialization
    void Start()
    {
        AdsComponent.onHideInterstitialSuccess = OnCloudHideInterstitial;
        AdsComponent.ShowInterstitial();
    }

    void OnCloudHideInterstitial(string id)
    {
        Debug.Log("Interstitial hidden: " + id);
        
        StartCoroutine(LoadNextScene());
    }
    
    IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(interstitialDelay);
        
        yield return Application.LoadLevelAsync(nextScene);
    }
}
