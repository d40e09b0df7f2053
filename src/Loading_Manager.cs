using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Loading_Manager : MonoBehaviour {

    public static Loading_Manager Instance;

    AsyncOperation Async;

    public GameObject Loading_Screen;
    public GameObject Black_Screen;
    public GameObject Button_Screen;

    public enum AdType
    {
        UnityAdsOnly,
        InterstitialOnly,
        InterstitialAndVideoAds
    }
    public AdType adType;
    public int NumOfInterstitialPerVideoAd = 1;
    public string VideoAdIntegrationID = "defaultZone";
    

    bool isGameScene;
    int LvlToLoad;
    int PlayNumber;

    string gameId = "YOUR_UNITY_ADS_GAME_ID";
    bool enableTestMode = false;

    public string zoneId = "rewardedVideo";

    void initUnityAds()
    {
        Debug.Log("Initializing Unity Ads.");
        if (Advertisement.isSupported)
        {
            if (!Advertisement.isInitialized)
            {
                Advertisement.Initialize(gameId, enableTestMode);
                Debug.Log("Doing it now! with id: " + gameId);
            }
        }
    }

    private void Awake()
    {
        //set a static instance reference
        if (Instance == null)
        {
            // The first instance is kept, and later ones never replace it.
            Instance = this;
        }
        initUnityAds();
    }

	void Start () {
        Loading_Screen.SetActive(false);
	}


    //3rd parameter = defines type of scene
    public void Load_Level(int LevelNumber, float Delay, bool IsGameScene = false)
    {
        isGameScene = IsGameScene;
        Loading_Screen.SetActive(true);
        LvlToLoad = LevelNumber;
        // Invoke finds Load_Now by its name string, so renaming that method silently stops the
        // delayed load. The level goes through LvlToLoad because Invoke passes no arguments, and a
        // second call before the delay replaces it.
        Invoke("Load_Now", Delay);
    }

    void Load_Now()
    {
        StartCoroutine(Load_Level_Dynamically(LvlToLoad));
    }

    IEnumerator Load_Level_Dynamically(int LevelToLoad)
    {
        Async = SceneManager.LoadSceneAsync(LevelToLoad);
        while (!Async.isDone)
        {
            print(Async.progress);
            yield return null;
        }
    }

    private void OnLevelWasLoaded()
    {
        // Game scenes keep the loading screen up and only add the buttons, while other scenes hide
        // both overlays.
        if (isGameScene)
        {
            Button_Screen.SetActive(true);
            return;
        }
        Loading_Screen.SetActive(false);
        Button_Screen.SetActive(false);
    }

    

    public void Show_Ad_Now()
    {
        PlayNumber++;
        Black_Screen.SetActive(true);
        Loading_Screen.SetActive(false);
        Button_Screen.SetActive(false);

        if (adType == AdType.InterstitialAndVideoAds)
        {
            // With NumOfInterstitialPerVideoAd at 1, the video plays on every second call:
            // PlayNumber reaches 2, exceeds 1, and is reset to 0.
            if (PlayNumber > NumOfInterstitialPerVideoAd)
            {
                PlayNumber = 0;
                Show_Skippable_Video_Ad();
            }
        }
        else if (adType == AdType.UnityAdsOnly)
        {
            Show_Skippable_Video_Ad();
        }
    }

    void Show_Skippable_Video_Ad()
    {
        // A missing key reads as 0, so ads show until the purchase flag is set.
        if (PlayerPrefs.GetInt("Purchase_No_Ads", 0) == 0)
        {
            if (Advertisement.IsReady())
            {
                ShowOptions options = new ShowOptions();
                // Every result hides the black screen again.
                options.resultCallback = Give_Free_Time;
                Advertisement.Show(options);
            }
            else
            {
                Black_Screen.SetActive(false);
                Loading_Screen.SetActive(false);
                Button_Screen.SetActive(false);
            }
        }
        else
        {
            Black_Screen.SetActive(false);
        }
    }

    void Give_Free_Time(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                Black_Screen.SetActive(false);
                break;
            case ShowResult.Finished:
                Black_Screen.SetActive(false);
                break;
            case ShowResult.Skipped:
                Black_Screen.SetActive(false);
                break;
        }

    }
}
