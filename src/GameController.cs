/*
 * Builds the race scene around the player's chosen car and runs the pause, win and lose screens.
 * Awake reads the saved car and color ids, spawns the car, and wires it into ranking, minimap,
 * waypoint tracking, the RCC dashboard and the follow camera. Finish, Lose and Pause stop play by
 * setting Time.timeScale to 0. Finish and Lose act only while timeScale is 1, so only the first
 * end-of-race call shows its screen.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{


    public Text youWinText, pauseText, pauseTextShadow,youLoseText,youLoseShadowText;

    public GameObject ReplayButton, MenuButton, PausePanel, BackButton, PauseButton , NextButton;
    GameObject Player;
    CarHelper CarHelper;
    ShowAd AdHelper;
	public GameObject[] Cars;
	public GameObject PlayerSpawn;

    //RCC MobileInput

    public RCCDashboardInputs MobileInputs;
  
    public RectTransform RPM;
    public RectTransform KMH;
    public RCCUIController GasPedal, BrakePedal, LeftArrow, RightArrow, HandBrake;


    void ReadSettings()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run spawns Cars[0] with
        // material 0.
        int CarID = PlayerPrefs.GetInt("PlayerCar");
        int ColorID = PlayerPrefs.GetInt("Color");

        Player = Instantiate(Cars[CarID], PlayerSpawn.transform.position, PlayerSpawn.transform.rotation) as GameObject;
        // The AI driver and the standard CarController on the prefab are switched off. The
        // RCCCarControllerV2 below is wired to the mobile dashboard.
        Player.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().enabled = false;
        Player.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().enabled = false;
        // Both the child mesh and the root get the "Player" tag. The car's CarHelper then treats
        // itself as Player and skips its automatic respawn.
        Player.GetComponentInChildren<MeshRenderer>().tag = "Player";
        Player.transform.root.tag = "Player";

        // Set right after Instantiate, before the car's CarInfo.Start runs, so the saved color is
        // the one applied.
        Player.GetComponent<CarInfo>().MaterialId = ColorID;
        GetComponent<RaceRanking>().Player = Player.transform;
        GameObject.Find("MiniMap").GetComponent<MiniMap>().me = Player;
        // RaceRanking compares the progressDistance values this tracker reports along the scene's
        // "WayPoints" circuit.
        Player.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().circuit
           = GameObject.Find("WayPoints").GetComponent<UnityStandardAssets.Utility.WaypointCircuit>();
        RCCCarControllerV2 rcc = Player.GetComponent<RCCCarControllerV2>();
	    rcc.dashBoard = true;
        rcc.UIInputs = MobileInputs;
        rcc.RPMNeedle = RPM;
        rcc.KMHNeedle = KMH;
        rcc.gasPedalUI = GasPedal;
        rcc.brakePedalUI = BrakePedal;
        rcc.leftArrowUI = LeftArrow;
        rcc.rightArrowUI = RightArrow;
        rcc.handbrakeUI = HandBrake;
    }

    /// <summary>
    /// Time.timeScale carries over a scene load, so Replay, which reloads "Game" while paused,
    /// depends on the reset here. ReadSettings must run before the CarHelper lookup and the camera
    /// setup, because both read Player.
    /// </summary>
    void Awake()
    {

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1;
        AdHelper = GetComponent<ShowAd>();
        ReadSettings();
        CarHelper = Player.GetComponent<CarHelper>();
        // The camera follows the spawned car's child named "Target".
        GameObject.Find("MainCamera").GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = Player.transform.Find("Target");
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void LastRestpawn()
    {
        CarHelper.LoadLastRespawn();
    }
    /// <summary>
    /// Pauses only when the ad helper reports the video was shown. Pause toggles, so a call made
    /// while already paused resumes play.
    /// </summary>
    public void ShowRVideo()
    {
        bool AdShow = AdHelper.PlayUnityVideoAd();
        Debug.Log("RewardedVideo is show:" + AdShow);
        if (AdShow)
        {
            Pause();
        }
    }

    public void Finish(string Text)
    {
        if (Time.timeScale == 1)
        {
            youWinText.enabled = true;
            youWinText.text = Text;
            ReplayButton.SetActive(true);
            MenuButton.SetActive(true);
            Time.timeScale = 0;
            // The preferences are written out before the interstitial is shown.
            PlayerPrefs.Save();
            AdHelper.ShowUnityInterstitial();
        }
    }

    public void NextLevel()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Toggles on timeScale: 0 resumes play and hides the menu, anything else pauses.
    /// Random.Range(0, 2) returns 0 or 1, so roughly every other pause shows an interstitial.
    /// </summary>
    public void Pause()
    {
        Debug.Log("Pause");
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            PausePanel.SetActive(false);
            pauseText.enabled = false;
            pauseTextShadow.enabled = false;
            ReplayButton.SetActive(false);
            MenuButton.SetActive(false);
            BackButton.SetActive(false);
            PauseButton.SetActive(true);
        }
        else
        {
            Time.timeScale = 0;
            PausePanel.SetActive(true);
            pauseText.enabled = true;
            pauseTextShadow.enabled = true;
            ReplayButton.SetActive(true);
            MenuButton.SetActive(true);
            BackButton.SetActive(true);
            PauseButton.SetActive(false);

            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                AdHelper.ShowUnityInterstitial();
            }
        }
    }

    /// <summary>
    /// Reuses the pause panel for the lose texts. Unlike Finish, it saves no preferences.
    /// </summary>
    public void Lose(string Text)
    {
        if (Time.timeScale == 1)
        {
            PausePanel.SetActive(true);
            PauseButton.SetActive(false);
            youLoseText.enabled = true;
            youLoseShadowText.enabled = true;
            youLoseText.text = Text;
            youLoseShadowText.text = Text;
            ReplayButton.SetActive(true);
            MenuButton.SetActive(true);
            Time.timeScale = 0;
            AdHelper.ShowUnityInterstitial();
        }
    }
    /// <summary>
    /// Restores the time scale before loading "garage", because Finish, Lose and Pause leave it at
    /// 0.
    /// </summary>
    public void Menu()
    {
        Time.timeScale = 1;
        Application.LoadLevel("garage");
    }

    public void Replay()
    {
        Application.LoadLevel("Game");
    }
    
}
