/*
 * Runs one level of a car-crash race. In Start it loads saved settings and coins, turns on the
 * level's ground, terrain and spawn points, spawns the chosen player car and five opponents, then
 * gives each opponent a chase target. Each frame it handles the Escape pause toggle and refreshes
 * the alive-opponent list with new targets every ten seconds. It also fails the level when no AI
 * opponents remain before the crash target is met, and saves settings while that panel is open.
 * Level end, pause, settings and navigation mute the player car's audio sources, fill the shared
 * text arrays through the same helpers and freeze or restore Time.timeScale. Standings live in
 * CarPositions, whose 'In Race' slots are replaced by car names through CarPositioningFunc or when
 * the level ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using StartApp;

public class Playmode : MonoBehaviour {

    public GameObject PausePanel;
    public GameObject LevelFinishedPanel;
    public GameObject LoadingPanel;
    public GameObject SettingsPanel;
    public GameObject TaskPanel;
    public GameObject CongratulationsPanel;
    public GameObject NewEnvironmentButton;
    public GameObject RCCCamera;

    /// <summary>
    /// Indexed by the saved car name in GameCurrentStatusFunc; only slots 1 to 5 are used, and slot
    /// 1 is also taken for an unknown or unsaved name.
    /// </summary>
    public GameObject[] PlayerCars;

    public string[] OpponentCarNames;

    /// <summary>
    /// Crash target per level, indexed directly by MainMenue.LevelNo; the level is complete once
    /// OpponentsCounter reaches it.
    /// </summary>
    public int[] CrashPerLevel;

    [HideInInspector]
    public GameObject Player;
    public bool IsPlayerDead;
    public GameObject[] Grounds;
    public GameObject[] Terrain;
    public GameObject[] PlayerPositionPerLevel;
    public GameObject[] OpponentsPositionPerLevel;
    /// <summary>
    /// Holds two things in turn: before the first AssignTargetToOpponentsFunc call, its first five
    /// entries are the opponent prefabs spawned in GameCurrentStatusFunc; from then on
    /// FindAliveOpponentsFunc replaces it with the scene's opponents whose RCC_AICarController is
    /// enabled.
    /// </summary>
    public GameObject[] ActivatedOpponentsCars;
    [HideInInspector]
    public int OpponentsCounter;
    [HideInInspector]
    public int k;
    [HideInInspector]
    public int j;
    /// <summary>
    /// Seconds until the next retargeting; the inspector value sets only the first delay, after
    /// which Update resets it to 10.
    /// </summary>
    public float TargetAssignmentdelay;
    public float PlayerCarDamage = 0.3f;
    public float OpponentCarDamage = 0.5f;
    public int CoinsOnLevelComplete = 400;

    public AudioClip[] SoundsClips;
    public Slider MusicSlider;
    public Slider SoundSlider;
    public Slider SensitivitySlider;
    public AudioSource MusicAudioSorce, SoundAudioSorce;
    public int Coins;
    public Text[] PlayerCoins;
    public Text[] TotalCrash;
    public Text[] LevelCrash;
    public Text[] LevelObjectiveText;
    public Text[] GameTime;
    public Text[] PlayerRank;
    public string LevelTime;

    /// <summary>
    /// Standings by slot; a slot holding the text 'In Race' is still open and gets a car name when
    /// that car is placed.
    /// </summary>
    public string[] CarPositions;
    public Text[] MissionPauseCarPositionsText;
    public Text[] MissionFinishedCarPositionsText;

    /// <summary>
    /// Next slot CarPositioningFunc tries first; it counts down from 5 as cars are placed, so
    /// CarPositions and both rank text arrays need at least kk + 1 entries.
    /// </summary>
    public int kk = 5;
    bool isPaused;

    
    void Start()
    {
        // Reset here because Restart and Next reload this scene without restoring the time scale,
        // which pause and level end leave at 0.
        Time.timeScale = 1;
        GameCurrentStatusFunc();
    }


    /// <summary>
    /// Places a car in the standings: it scans down from kk to 0 for the first open slot, writes
    /// the car's name there and into both rank lists, and lowers kk by one. Example: with kk 5 and
    /// slot 5 open, the car takes slot 5 and kk becomes 4; if slot 5 was already filled, it takes
    /// slot 4 and kk still only drops to 4.
    /// </summary>
    public void CarPositioningFunc(GameObject Car)
    {
        for (int i = kk; i >= 0; i--)
        {
            if (CarPositions[i] == "In Race")
            {
                CarPositions[i] = Car.name;

                MissionPauseCarPositionsText[i].text = CarPositions[i];
                MissionFinishedCarPositionsText[i].text = CarPositions[i];


                kk--;
                break;
            }
        }
    }


    void Update()
    {
        // Escape toggles pause only while the level-finished panel is hidden, so the end screen
        // cannot be paused or resumed from the keyboard.
        if (Input.GetKeyDown(KeyCode.Escape) && !LevelFinishedPanel.activeSelf)
        {
            if (!isPaused)
            {
                isPaused = true;
                AllButtons("Pause");
            }
            else
            {
                isPaused = false;
                AllButtons("Resume");
            }
        }
        // Time.deltaTime is 0 while the time scale is 0, so this countdown stops during pause and
        // on the end screen.
        TargetAssignmentdelay -= Time.deltaTime;
        if(TargetAssignmentdelay <= 0)
        {
            // This also refreshes ActivatedOpponentsCars, so the no-opponents check below sees
            // changes only at each retargeting.
            AssignTargetToOpponentsFunc();
            TargetAssignmentdelay = 10;
        }

        // Fail condition: no enabled AI opponents remain, the crash target has not been met and
        // the player's health bar, child 1 of the car's first child, still has a width above 0.
        if(ActivatedOpponentsCars.Length <= 0 &&!LevelFinishedPanel.activeSelf)
        {
            Transform PlayerHealthBar = Player.transform.GetChild(0).GetChild(1);
            if (OpponentsCounter < CrashPerLevel[MainMenue.LevelNo] && !LevelFinishedPanel.activeSelf)
            {
                if(PlayerHealthBar.localScale.x > 0)
                {
                    LevelFailedFunc();
                }
            }
        }
        

        // Runs every frame the settings panel is open, so slider changes are saved and heard at
        // once without a confirm button.
        if (SettingsPanel.activeSelf == true)
        {//Save and apply current settings
            PlayerPrefs.SetFloat("Music", MusicSlider.value);
            PlayerPrefs.SetFloat("Sound", SoundSlider.value);
            PlayerPrefs.SetFloat("Sensitivity", SensitivitySlider.value);
            MusicAudioSorce.volume = MusicSlider.value;
            SoundAudioSorce.volume = SoundSlider.value;
        }
    }

    /// <summary>
    /// Handles every UI button by the string it passes; an unknown string only plays the click
    /// sound. Pause and Settings mute the player car's audio sources and set the time scale to 0,
    /// while Resume and SettingsBack undo both.
    /// </summary>
    public void AllButtons(string str)
    {
        SoundAudioSorce.PlayOneShot(SoundsClips[0]);

        if (str == "Pause")
        {

            MusicAudioSorce.mute = true;
            isPaused = true;
            PlayerCoinsTextFunc();
            GameTimeTextFunc();
            TotalCrashTextFunc();
            LevelCrashTextFunc();
            LevelCrashedCounterTextFunc();
            PausePanel.SetActive(true);
            Transform AllAudios = Player.transform.Find("All Audio Sources");

            Component[] clips = AllAudios.transform.GetComponentsInChildren(typeof(AudioSource));

            foreach (AudioSource clip in clips)
            {
                clip.mute = true;
                clip.loop = false;
            }
            AdsManager.Instance.ShowUnityAddAndAdmob();
            AdsManager.Instance.ShowBannerAtTop();
            Time.timeScale = 0;
        }
        else if (str == "Resume")
        {
            isPaused = false;
            MusicAudioSorce.mute = false;
            PausePanel.SetActive(false);
            Transform AllAudios = Player.transform.Find("All Audio Sources");

            Component[] clips = AllAudios.transform.GetComponentsInChildren(typeof(AudioSource));

            foreach (AudioSource clip in clips)
            {
                clip.mute = false;
                clip.loop = true;
            }
            Time.timeScale = 1;
            AdsManager.Instance.HideBanner();
        }
        else if (str == "Restart")
        {
            // Restart and Next both reload scene 1; the level shown then depends on
            // MainMenue.LevelNo, which Next moves on by one.
            SceneManager.LoadScene(1);
            // LoadScene finishes on a later frame, so the loading panel and ad call after it still
            // run in this scene.
            LoadingPanel.SetActive(true);
            AdsManager.Instance.HideBanner();

        }
        else if (str == "Next")
        {
            LoadingPanel.SetActive(true);
            LevelFinishedPanel.SetActive(false);
            MainMenue.LevelNo++;
            SceneManager.LoadScene(1);
            AdsManager.Instance.HideBanner();
        }
        else if (str == "Home")
        {
            // Home and Garage do the same thing: load scene 0 and restore the time scale, which a
            // paused game leaves at 0.
            LoadingPanel.SetActive(true);
            SceneManager.LoadScene(0);
            Time.timeScale = 1;
            AdsManager.Instance.ShowInterstitialAndUnity();
            AdsManager.Instance.ShowBannerAtTop();
        }
        else if (str == "Garage")
        {
            LoadingPanel.SetActive(true);
            SceneManager.LoadScene(0);
            Time.timeScale = 1;
            AdsManager.Instance.ShowInterstitialAndUnity();
            AdsManager.Instance.ShowBannerAtTop();
        }
        else if (str == "SettingsBack")
        {
            SettingsPanel.SetActive(false);
            Transform AllAudios = Player.transform.Find("All Audio Sources");

            Component[] clips = AllAudios.transform.GetComponentsInChildren(typeof(AudioSource));

            foreach (AudioSource clip in clips)
            {
                clip.mute = false;
                clip.loop = true;
            }
            AdsManager.Instance.HideBanner();
            Time.timeScale = 1;
        }
        else if (str == "Settings")
        {
            SettingsPanel.SetActive(true);
            Transform AllAudios = Player.transform.Find("All Audio Sources");
            
            Component[] clips = AllAudios.transform.GetComponentsInChildren(typeof(AudioSource));
            
            foreach (AudioSource clip in clips)
            {
                clip.mute = true;
                clip.loop = false;
            }
            AdsManager.Instance.ShowBannerAtTop();
            Time.timeScale = 0;
        }
        else if (str == "Close")
        {
            CongratulationsPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Ends the level as lost, once: the finished-panel guard stops a second call from Update or
    /// elsewhere. An opponent slot still open at index i gets the name of
    /// ActivatedOpponentsCars[i], and slot 0 goes to the player only if the health bar is above 0;
    /// the panel then shows without the congratulations view or new-environment button, and the
    /// game freezes.
    /// </summary>
    public void LevelFailedFunc()
    {
        if (!LevelFinishedPanel.activeSelf)
        {
            // Only slots 0 to ActivatedOpponentsCars.Length - 1 are filled, so an empty alive
            // list, as in the Update fail case, leaves every opponent slot as it was.
            for (int i = 0; i < ActivatedOpponentsCars.Length; i++)
            {
                if (CarPositions[i] == "In Race")
                {
                    CarPositions[i] = ActivatedOpponentsCars[i].name;
                    MissionPauseCarPositionsText[i].text = ActivatedOpponentsCars[i].name;
                    MissionFinishedCarPositionsText[i].text = ActivatedOpponentsCars[i].name;
                }
            }

            Transform PlayerHealthBar = Player.transform.GetChild(0).GetChild(1);

            if (PlayerHealthBar.localScale.x > 0)
            {
                CarPositions[0] = Player.name;
                MissionPauseCarPositionsText[0].text = Player.name;
                MissionFinishedCarPositionsText[0].text = Player.name;
            }


            PlayerRankFunc();

            PlayerCoinsTextFunc();
            GameTimeTextFunc();
            TotalCrashTextFunc();
            LevelCrashTextFunc();
            LevelCrashedCounterTextFunc();
            NewEnvironmentButton.SetActive(false);
            CongratulationsPanel.SetActive(false);
            LevelFinishedPanel.SetActive(true);
            MusicAudioSorce.mute = true;
            Transform AllAudios = Player.transform.Find("All Audio Sources");
            Component[] clips = AllAudios.transform.GetComponentsInChildren(typeof(AudioSource));
            foreach (AudioSource clip in clips)
            {
                clip.mute = true;
                clip.loop = false;
            }
            AdsManager.Instance.ShowInterstitialAndUnity();
            AdsManager.Instance.ShowBannerAtTop();

            Time.timeScale = 0;
        }

    }
    /// <summary>
    /// Ends the level as won, guarded like LevelFailedFunc. It fills open slots the same way but
    /// writes the player into slot 0 only when at least one slot was open, adds
    /// CoinsOnLevelComplete to Coins, which PlayerCoinsTextFunc then saves, and unlocks the next
    /// level.
    /// </summary>
    public void LevelCompleteFunc()
    {
        if (!LevelFinishedPanel.activeSelf)
        {
            for (int i = 0; i < ActivatedOpponentsCars.Length; i++)
            {
                if (CarPositions[i] == "In Race")
                {
                    CarPositions[i] = ActivatedOpponentsCars[i].name;
                    MissionPauseCarPositionsText[i].text = ActivatedOpponentsCars[i].name;
                    MissionFinishedCarPositionsText[i].text = ActivatedOpponentsCars[i].name;
                    CarPositions[0] = Player.name;
                    MissionPauseCarPositionsText[0].text = Player.name;
                    MissionFinishedCarPositionsText[0].text = Player.name;
                }
            }

            Coins = Coins + CoinsOnLevelComplete;
            PlayerRankFunc();

            PlayerCoinsTextFunc();
            GameTimeTextFunc();
            TotalCrashTextFunc();
            LevelCrashTextFunc();
            LevelCrashedCounterTextFunc();
            NewEnvironmentButton.SetActive(true);
            LevelFinishedPanel.SetActive(true);
            CongratulationsPanel.SetActive(true);
            // Unlocks only when the finished level is the highest unlocked one, and a missing key
            // counts as 1. Example: with LevelComplets 3, finishing level 3 saves 4, while
            // replaying level 2 leaves 4 unchanged.
            if (MainMenue.LevelNo == PlayerPrefs.GetInt("LevelComplets", 1))
            {
                PlayerPrefs.SetInt("LevelComplets", MainMenue.LevelNo + 1);
                PlayerPrefs.Save();
            }
            MusicAudioSorce.mute = true;
            Transform AllAudios = Player.transform.Find("All Audio Sources");
            Component[] clips = AllAudios.transform.GetComponentsInChildren(typeof(AudioSource));
            foreach (AudioSource clip in clips)
            {
                clip.mute = true;
                clip.loop = false;
            }
            AdsManager.Instance.ShowUnityAddAndAdmob();
            AdsManager.Instance.ShowBannerAtTop();

            Time.timeScale = 0;
        }

    }


    /// <summary>
    /// Gives each alive opponent a chase target: a one-in-four roll picks the player, otherwise a
    /// random alive opponent, possibly the car itself.
    /// </summary>
    public void AssignTargetToOpponentsFunc()
    {
        FindAliveOpponentsFunc();

        // The increment step sets i to k and then adds 1. When a car drew itself, k ends at i - 1,
        // so the same index is rolled again; otherwise k equals i and the loop moves on. Example:
        // if index 0 targets itself, k becomes -1 and i steps back to 0.
        for (int i = 0; i < ActivatedOpponentsCars.Length; i = k, i++)
        {
            // The int Random.Range leaves out its upper bound, so this picks among all alive
            // opponents; with a single opponent this always gives index 0, itself.
            int _TargetIndex = UnityEngine.Random.Range(0, ActivatedOpponentsCars.Length);
            // The range is 1 to 4 inclusive, so the value 3 sends the car after the player one
            // time in four.
            int _ChaseRoll = UnityEngine.Random.Range(1, 5);
            if (_ChaseRoll == 3)
            {
                ActivatedOpponentsCars[i].GetComponent<RCC_AICarController>().targetChase = Player.transform;
            }
            else
            {
                ActivatedOpponentsCars[i].GetComponent<RCC_AICarController>().targetChase = ActivatedOpponentsCars[_TargetIndex].transform;
            }
            k = i;
            // Self-targeting is detected by name, so two opponents sharing a name would also
            // trigger a reroll.
            if (ActivatedOpponentsCars[i].name == ActivatedOpponentsCars[i].GetComponent<RCC_AICarController>().targetChase.name)
            {
                k--;
            }
        }
    }
    /// <summary>
    /// Rebuilds ActivatedOpponentsCars in two passes over the objects tagged Opponent. The first
    /// pass counts those with an enabled RCC_AICarController to size the array, and the second
    /// fills it in the same order. With none found, the array is empty, which is what the fail
    /// check in Update looks for.
    /// </summary>
    public void FindAliveOpponentsFunc()
    {
        GameObject[] _OpponentsCars = GameObject.FindGameObjectsWithTag("Opponent");

        foreach (var car in _OpponentsCars)
        {
            if (car.gameObject.GetComponent<RCC_AICarController>() && car.gameObject.GetComponent<RCC_AICarController>().enabled == true)
            {
                j++;
            }
        }
        ActivatedOpponentsCars = new GameObject[j];
        j = 0;
        foreach (var car in _OpponentsCars)
        {
            if (car.gameObject.GetComponent<RCC_AICarController>() && car.gameObject.GetComponent<RCC_AICarController>().enabled == true)
            {
                ActivatedOpponentsCars[j] = car.gameObject;
                j++;
            }
        }
        j = 0;


    }
    /// <summary>
    /// Sets up the level from saved data and MainMenue.LevelNo, then spawns cars; it runs from
    /// Start. The player must exist before targets are assigned, since both the camera and the
    /// chase choices use Player.
    /// </summary>
    public void GameCurrentStatusFunc()
    {
        // Invoke uses scaled time, so pausing within the first three seconds delays hiding the
        // task panel.
        Invoke("TaskPanelFunc", 3);
        
        //Player Settings Loading
        MusicSlider.value = PlayerPrefs.GetFloat("Music", 1);
        SoundSlider.value = PlayerPrefs.GetFloat("Sound", 1);
        // Unlike music and sound, a missing sensitivity key reads as 0.
        SensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity");
        MusicAudioSorce.volume = MusicSlider.value;
        SoundAudioSorce.volume = SoundSlider.value;

        Coins = PlayerPrefs.GetInt("PlayerCoins");
        Grounds[MainMenue.LevelNo].SetActive(true);
        // Levels below 5 use the first terrain and all others the second.
        if (MainMenue.LevelNo < 5)
            Terrain[0].SetActive(true);
        else
            Terrain[1].SetActive(true);

        // Each level from 1 to 8 keeps its own saved counter. A value already at or above that
        // level's target is reset to 0, so a finished level starts over while an unfinished one
        // resumes its count; other level numbers leave OpponentsCounter unchanged.
        if (MainMenue.LevelNo == 1)
        {
            if (PlayerPrefs.GetInt("Level1OpponentsCounter") >= CrashPerLevel[MainMenue.LevelNo])
            {
                PlayerPrefs.SetInt("Level1OpponentsCounter", 0);
            }
            OpponentsCounter = PlayerPrefs.GetInt("Level1OpponentsCounter");
        }
        else if (MainMenue.LevelNo == 2)
        {
            if (PlayerPrefs.GetInt("Level2OpponentsCounter") >= CrashPerLevel[MainMenue.LevelNo])
            {
                PlayerPrefs.SetInt("Level2OpponentsCounter", 0);
            }
            OpponentsCounter = PlayerPrefs.GetInt("Level2OpponentsCounter");
        }
        else if (MainMenue.LevelNo == 3)
        {
            if (PlayerPrefs.GetInt("Level3OpponentsCounter") >= CrashPerLevel[MainMenue.LevelNo])
            {
                PlayerPrefs.SetInt("Level3OpponentsCounter", 0);
            }
            OpponentsCounter = PlayerPrefs.GetInt("Level3OpponentsCounter");
        }
        else if (MainMenue.LevelNo == 4)
        {
            if (PlayerPrefs.GetInt("Level4OpponentsCounter") >= CrashPerLevel[MainMenue.LevelNo])
            {
                PlayerPrefs.SetInt("Level4OpponentsCounter", 0);
            }
            OpponentsCounter = PlayerPrefs.GetInt("Level4OpponentsCounter");
        }
        else if (MainMenue.LevelNo == 5)
        {
            if (PlayerPrefs.GetInt("Level5OpponentsCounter") >= CrashPerLevel[MainMenue.LevelNo])
            {
                PlayerPrefs.SetInt("Level5OpponentsCounter", 0);
            }
            OpponentsCounter = PlayerPrefs.GetInt("Level5OpponentsCounter");
        }
        else if (MainMenue.LevelNo == 6)
        {
            if (PlayerPrefs.GetInt("Level6OpponentsCounter") >= CrashPerLevel[MainMenue.LevelNo])
            {
                PlayerPrefs.SetInt("Level6OpponentsCounter", 0);
            }
            OpponentsCounter = PlayerPrefs.GetInt("Level6OpponentsCounter");
        }
        else if (MainMenue.LevelNo == 7)
        {
            if (PlayerPrefs.GetInt("Level7OpponentsCounter") >= CrashPerLevel[MainMenue.LevelNo])
            {
                PlayerPrefs.SetInt("Level7OpponentsCounter", 0);
            }
            OpponentsCounter = PlayerPrefs.GetInt("Level7OpponentsCounter");
        }
        else if (MainMenue.LevelNo == 8)
        {
            if (PlayerPrefs.GetInt("Level8OpponentsCounter") >= CrashPerLevel[MainMenue.LevelNo])
            {
                PlayerPrefs.SetInt("Level8OpponentsCounter", 0);
            }
            OpponentsCounter = PlayerPrefs.GetInt("Level8OpponentsCounter");
        }


        PlayerRankFunc();
        PlayerCoinsTextFunc();
        // Delayed so that TimeScript's Update has run and written the timer text before it is
        // copied; Start runs before any Update.
        Invoke("GameTimeTextFunc", 0.2f);
        TotalCrashTextFunc();
        LevelCrashTextFunc();
        LevelCrashedCounterTextFunc();


        OpponentsPositionPerLevel[MainMenue.LevelNo].SetActive(true);
        PlayerPositionPerLevel[MainMenue.LevelNo].SetActive(true);

        //Player car load the by name
        string PlayerCarName = PlayerPrefs.GetString("PlayerCarName");

        // No name here selects PlayerCars[0]; an unsaved or unknown name gets slot 1.
        if (PlayerCarName == "ROAD RUNNER")
            Player = Instantiate(PlayerCars[1], PlayerPositionPerLevel[MainMenue.LevelNo].transform.position, Quaternion.identity) as GameObject;
        else if (PlayerCarName == "DIVE BOMB")
            Player = Instantiate(PlayerCars[2], PlayerPositionPerLevel[MainMenue.LevelNo].transform.position, Quaternion.identity) as GameObject;
        else if (PlayerCarName == "FIRE BRAND")
            Player = Instantiate(PlayerCars[3], PlayerPositionPerLevel[MainMenue.LevelNo].transform.position, Quaternion.identity) as GameObject;
        else if (PlayerCarName == "BOOM BOOM")
            Player = Instantiate(PlayerCars[4], PlayerPositionPerLevel[MainMenue.LevelNo].transform.position, Quaternion.identity) as GameObject;
        else if (PlayerCarName == "FURIOSA")
            Player = Instantiate(PlayerCars[5], PlayerPositionPerLevel[MainMenue.LevelNo].transform.position, Quaternion.identity) as GameObject;
        else
            Player = Instantiate(PlayerCars[1], PlayerPositionPerLevel[MainMenue.LevelNo].transform.position, Quaternion.identity) as GameObject;


        // This name is what the standings show for the player.
        Player.name = "( YOU ) ";
        RCCCamera.GetComponent<RCC_Camera>().playerCar = Player.transform;


        GameObject _AIPositions = OpponentsPositionPerLevel[MainMenue.LevelNo];
        // Spawns exactly five opponents, so the level's spawn group needs five children, and
        // OpponentCarNames and ActivatedOpponentsCars need at least five entries each.
        for (int i = 0; i < 5; i++)
        {
            Transform _AICarPosition = _AIPositions.transform.GetChild(i);
            GameObject OpponentCar = Instantiate(ActivatedOpponentsCars[i], _AICarPosition.position, Quaternion.identity) as GameObject;
            OpponentCar.name = OpponentCarNames[i];
        }
        // Called right after spawning so each new opponent has a target at once; this also
        // replaces the prefab list in ActivatedOpponentsCars with the opponents now in the scene.
        AssignTargetToOpponentsFunc();
    }
    public void TaskPanelFunc()
    {
        TaskPanel.SetActive(false);
    }
    /// <summary>
    /// This is the only place in this class that saves Coins, so coins earned persist only once it
    /// runs.
    /// </summary>
    public void PlayerCoinsTextFunc()
    {
        foreach (var _Coins in PlayerCoins)
        {
            _Coins.text = Coins + string.Empty;
        }

        PlayerPrefs.SetInt("PlayerCoins", Coins);
    }
    public void GameTimeTextFunc()
    {
        // Needs a TimeScript on the same GameObject; its text is copied as shown, in minutes and
        // seconds.
        LevelTime = GetComponent<TimeScript>().timer.text;
        foreach (var _GameTime in GameTime)
        {
            _GameTime.text = LevelTime + string.Empty;
        }
    }
    public void TotalCrashTextFunc()
    {

        foreach (var _TotalCrash in TotalCrash)
        {
            _TotalCrash.text = CrashPerLevel[MainMenue.LevelNo] + string.Empty;
        }
    }
    public void LevelCrashTextFunc()
    {

        foreach (var _LevelCrash in LevelCrash)
        {
            _LevelCrash.text = OpponentsCounter + string.Empty;
        }
    }

    /// <summary>
    /// Writes the same crash target as TotalCrashTextFunc, but to the objective labels.
    /// </summary>
    public void LevelCrashedCounterTextFunc()
    {

        foreach (var _LevelObjectiveText in LevelObjectiveText)
        {
            _LevelObjectiveText.text = CrashPerLevel[MainMenue.LevelNo] + string.Empty;
        }
    }
    /// <summary>
    /// Public entry for completing the level once the crash target is reached; the panel check
    /// keeps it from running LevelCompleteFunc twice.
    /// </summary>
    public void GameFinishedFunc()
    {
        if (OpponentsCounter >= CrashPerLevel[MainMenue.LevelNo] && !LevelFinishedPanel.activeSelf)
        {
            LevelCompleteFunc();
        }
    }
    public void GameLink(string URL)
    {
        Application.OpenURL(URL);
    }


    /// <summary>
    /// Shows the highest unlocked level as the player's rank, or 1 when none is saved.
    /// </summary>
    public void PlayerRankFunc()
    {
        foreach (var _PlayerRank in PlayerRank)
        {
            _PlayerRank.text = PlayerPrefs.GetInt("LevelComplets", 1)  + string.Empty;
        }

    }

}
