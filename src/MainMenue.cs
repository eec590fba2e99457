/*
 * Runs the main menu. On Start, GameCurrentStatusFunc restores coins, unlocked levels and audio
 * settings from PlayerPrefs and shows car 1. UI buttons pass a string to AllButtons or
 * AllBackButtons, which toggle panels, cycle cars, grant coins through ads or quit. The shown car
 * is tracked by the static PlayerCarCounter, which indexes PlayerCars, CarFeature, Carprice and
 * PlayerCarsPrices in parallel from index 1. Car ownership is a PlayerPrefs string keyed by the
 * car's GameObject name, where "1" means owned. LoadLevelNo sets LevelNo, then LoadLevel records
 * the car and loads scene 1.
 */
using System;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenue : MonoBehaviour
{

    /// <summary>
    /// Static, so the chosen level and car index persist across SceneManager.LoadScene; the car
    /// index goes back to 1 when the menu opens, as car 1 is shown then.
    /// </summary>
    public static int LevelNo = 1;
    public static int PlayerCarCounter = 1;
    /// <summary>
    /// The Inspector value is replaced from the "PlayerCoins" pref in GameCurrentStatusFunc, and
    /// ResectFunc writes the in-memory value back after wiping prefs.
    /// </summary>
    public int PlayerCoins = 50;

    public GameObject LevelManagerPanel, CarSelectionPanel, SettingsPanel, QuitePanel, NotEnoughPanel, NetworkErrorPanel, LoadingPanel;
    /// <summary>
    /// Every label in this array shows the same saved coin count.
    /// </summary>
    public Text[] PlayerCoinsText;
    public GameObject[] PlayerCars;
    public GameObject[] LevelLocks;
    public Text PlayerCarName;
    public int[] PlayerCarsPrices;
    public GameObject BuyButton, PlayButton;
    public AudioClip[] SoundsClips;
    public Slider MusicSlider, SoundSlider, SensitivitySlider;
    public AudioSource MusicAudioSorce, SoundAudioSorce;
    /// <summary>
    /// Sliders 1 to 5 are filled per car; element 0 is never touched here.
    /// </summary>
    public Slider[] CarFeatureText;
    /// <summary>
    /// One Vector4 per car: x, y and z fill sliders 1 to 3, and w fills slider 5.
    /// </summary>
    public Vector4[] CarFeature;
    /// <summary>
    /// Only the price label reads this array; BuyPlayerCarFunc charges PlayerCarsPrices instead, so
    /// both arrays need to line up with PlayerCars.
    /// </summary>
    public int[] Carprice;
    public Text CarpriceText;
    public Text PlayerRankText;
    /// <summary>
    /// True while the quit panel is open, so Escape can toggle the panel.
    /// </summary>
    private bool isQuit;


   
    void Start()
    {
        GameCurrentStatusFunc();
    }


   
    void Update()
    {
        // In Unity the Android back key arrives as Escape, so it also opens or closes the quit
        // dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(!isQuit)
            AllButtons("Quite");
            else
                AllButtons("NoQuite");
        }

        // Seeds the defaults on first run; the check runs every frame but only writes once.
        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetFloat("Music", 1f);
            PlayerPrefs.SetFloat("Sound", 1f);
            PlayerPrefs.SetFloat("Sensitivity", 1f);
        }
        // While the settings panel is open, slider values are written to prefs and applied to both
        // audio sources every frame, so changes are heard live.
        if (SettingsPanel.activeSelf)
        {
            PlayerPrefs.SetFloat("Music", MusicSlider.value);
            PlayerPrefs.SetFloat("Sound", SoundSlider.value);
            PlayerPrefs.SetFloat("Sensitivity", SensitivitySlider.value);
            MusicAudioSorce.volume = MusicSlider.value;
            SoundAudioSorce.volume = SoundSlider.value;
        }
    }


    /// <summary>
    /// Dispatches on the string set in each button's OnClick; an unknown string only plays the
    /// click sound.
    /// </summary>
    public void AllButtons(string str)
    {
        SoundAudioSorce.PlayOneShot(SoundsClips[0]);

        if (str == "Play")
        {
            CarSelectionPanel.SetActive(true);
        }
        else if (str == "Settings")
        {
            SettingsPanel.SetActive(true);
        }
        else if (str == "RateUs")
        {
            Application.OpenURL("");
        }
        else if (str == "CarSelection")
        {

        }
        else if (str == "PlayLevel")
        {
            LevelManagerPanel.SetActive(true);
            CarSelectionPanel.SetActive(false);
        }
        else if (str == "Quite")
        {
            isQuit = true;
            QuitePanel.SetActive(true);
        }
        else if (str == "YesQuite")
        {
            isQuit = false;
            Application.Quit();
        }
        else if (str == "NoQuite")
        {
            isQuit = false;
            QuitePanel.SetActive(false);
        }    
        else if (str == "FreeCoins")
        {
            // Tries the Admob interstitial first and falls back to Unity Ads. The 50 coins are
            // credited when the ad is requested, and no completion callback is used here.
            if (Admob.Instance().isInterstitialReady())
            {
                PlayerCoins += 50;
                PlayerCoinsTextFieldFunc();
                AdsManager.Instance.ShowInterstitial();
                NotEnoughPanel.SetActive(false);
            }
            else
            {
                if(Advertisement.IsReady())
                {
                    AdsManager.Instance.ShowUnityAdd();
                    PlayerCoins += 50;
                    PlayerCoinsTextFieldFunc();
                    NotEnoughPanel.SetActive(false);
                }

                else
                NetworkErrorPanel.SetActive(true);
            }
        }
        else if (str == "Next")
        {
            foreach (GameObject car in PlayerCars)
                car.SetActive(false);

            // The counter wraps past the last index back to 1, so index 0 is never shown. With 4
            // cars: 3 becomes 4, which is above 3, so it resets to 1.
            PlayerCarCounter++;
            if (PlayerCarCounter > PlayerCars.Length - 1)
                PlayerCarCounter = 1;

            Vector3 temp = PlayerCars[PlayerCarCounter].transform.position;
            // The shown car's height is forced to 1.9 before it is activated.
            temp.y = 1.9f;
            PlayerCars[PlayerCarCounter].transform.position = temp;
            CarFeatureText[1].value = CarFeature[PlayerCarCounter].x;
            CarFeatureText[2].value = CarFeature[PlayerCarCounter].y;
            CarFeatureText[3].value = CarFeature[PlayerCarCounter].z;
            // The int overload of Random.Range excludes its maximum, so this gives 40 to 59.
            // Previous uses 60 to 79.
            CarFeatureText[4].value = UnityEngine.Random.Range(40, 60);
            CarFeatureText[5].value = CarFeature[PlayerCarCounter].w;
            CarpriceText.text = Carprice[PlayerCarCounter] + " Coins";
            PlayerCarName.text = PlayerCars[PlayerCarCounter].name;
            PlayerCars[PlayerCarCounter].SetActive(true);
            CheckPlayerCarBuyStatusFunc(PlayerCars[PlayerCarCounter].name);
        }
        else if (str == "Previous")
        {
            foreach (GameObject car in PlayerCars)
                car.SetActive(false);

            PlayerCarCounter--;
            // Going back from 1 wraps to the last index, again skipping 0.
            if (PlayerCarCounter < 1)
                PlayerCarCounter = PlayerCars.Length - 1;


            Vector3 temp = PlayerCars[PlayerCarCounter].transform.position;
            temp.y = 1.9f;
            PlayerCars[PlayerCarCounter].transform.position = temp;
            CarFeatureText[1].value = CarFeature[PlayerCarCounter].x;
            CarFeatureText[2].value = CarFeature[PlayerCarCounter].y;
            CarFeatureText[3].value = CarFeature[PlayerCarCounter].z;
            CarFeatureText[4].value = UnityEngine.Random.Range(60, 80);
            CarFeatureText[5].value = CarFeature[PlayerCarCounter].w;
            CarpriceText.text = Carprice[PlayerCarCounter] + " Coins";
            PlayerCarName.text = PlayerCars[PlayerCarCounter].name;
            PlayerCars[PlayerCarCounter].SetActive(true);
            CheckPlayerCarBuyStatusFunc(PlayerCars[PlayerCarCounter].name);
        }
    }

    /// <summary>
    /// Every back press also asks AdsManager to show an ad before closing its panel.
    /// </summary>
    public void AllBackButtons(string str) 
    {
        SoundAudioSorce.PlayOneShot(SoundsClips[0]);
        AdsManager.Instance.ShowInterstitialAndUnity();
        if (str == "SettingsBack")
        {
            SettingsPanel.SetActive(false);
        }
        else if (str == "CarSelectionBack")
        {
            CarSelectionPanel.SetActive(false);
        }
        else if (str == "LevelManagerBack")
        {
            // Leaving level selection returns to car selection rather than the main menu.
            LevelManagerPanel.SetActive(false);
            CarSelectionPanel.SetActive(true);
        }
        else if (str == "QuiteBack")
        {
            isQuit = false;
            QuitePanel.SetActive(false);
        }
        else if (str == "EnoughBack")
        {
            NotEnoughPanel.SetActive(false);
        }
        else if (str == "NetworkErrorBack")
        {
            NetworkErrorPanel.SetActive(false);
        }
    }

    /// <summary>
    /// A static field is used so the chosen level survives the LoadScene call in LoadLevel.
    /// </summary>
    public void LoadLevelNo(int index)
    {
        SoundAudioSorce.PlayOneShot(SoundsClips[0]);
        LevelNo = index;
    }

    public void LoadLevel()
    {
        SoundAudioSorce.PlayOneShot(SoundsClips[0]);
        MusicAudioSorce.mute = true;
        // FindGameObjectWithTag only finds active objects. Next and Previous deactivate every car
        // except the shown one, so this records the visible car, provided it carries the Player
        // tag.
        PlayerPrefs.SetString("PlayerCarName",  GameObject.FindGameObjectWithTag ("Player").name);
        LoadingPanel.SetActive(true);
        LevelManagerPanel.SetActive(false);
        CarSelectionPanel.SetActive(false);
        // LoadScene completes on the next frame, so the ad and banner calls below still run.
        SceneManager.LoadScene(1);
        AdsManager.Instance.ShowInterstitialAndUnity();
        AdsManager.Instance.HideBanner();
    }

    /// <summary>
    /// Wipes all prefs and rewrites the defaults: zero opponent counters for levels 1 to 8, one
    /// completed level, cars 2 and up locked, and car 1 owned. The coin count is rewritten from the
    /// current in-memory value, so coins are kept.
    /// </summary>
    public void ResectFunc()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Level1OpponentsCounter", 0);
        PlayerPrefs.SetInt("Level2OpponentsCounter", 0);
        PlayerPrefs.SetInt("Level3OpponentsCounter", 0);
        PlayerPrefs.SetInt("Level4OpponentsCounter", 0);
        PlayerPrefs.SetInt("Level5OpponentsCounter", 0);
        PlayerPrefs.SetInt("Level6OpponentsCounter", 0);
        PlayerPrefs.SetInt("Level7OpponentsCounter", 0);
        PlayerPrefs.SetInt("Level8OpponentsCounter", 0);
        PlayerPrefs.SetInt("LevelComplets", 1);
        PlayerPrefs.SetInt("PlayerCoins", PlayerCoins);

        for (int i = 2; i < PlayerCars.Length; i++)
        {
            PlayerPrefs.SetString(PlayerCars[i].name, "0");
        }
        PlayerPrefs.SetString(PlayerCars[1].name, "1");
        PlayerCarName.text =  PlayerCars[PlayerCarCounter].name;
        CheckPlayerCarBuyStatusFunc(PlayerCars[PlayerCarCounter].name);

        PlayerPrefs.SetFloat("Music", 1f);
        PlayerPrefs.SetFloat("Sound", 1f);
        // The reset sensitivity is 0.8, while first-run seeding in Update uses 1.
        PlayerPrefs.SetFloat("Sensitivity", 0.8f);
        MusicSlider.value = PlayerPrefs.GetFloat("Music");
        SoundSlider.value = PlayerPrefs.GetFloat("Sound");
        SensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity");
        PlayerPrefs.Save();
    }


    public void GameCurrentStatusFunc()
    {
        PlayerCoins = PlayerPrefs.GetInt("PlayerCoins", 50);

        // Car 1 is re-marked as owned on every menu load.
        PlayerPrefs.SetString(PlayerCars[1].name, "1");
        PlayerRankText.text = "" + PlayerPrefs.GetInt("LevelComplets", 1);
        PlayerCoinsTextFieldFunc();
        // Car 1 is shown first and is always owned, so only the Buy button needs hiding.
        BuyButton.SetActive(false);       
        PlayerCarCounter = 1;
        PlayerCars[1].SetActive(true);
        PlayerCarName.text = PlayerCars[1].name;
        LevelLocks[1].SetActive(false);
        CarFeatureText[1].value = CarFeature[1].x;
        CarFeatureText[2].value = CarFeature[1].y;
        CarFeatureText[3].value = CarFeature[1].z;
        // Slider 4 is fixed at 30 for car 1 instead of being randomised.
        CarFeatureText[4].value = 30;
        CarFeatureText[5].value = CarFeature[1].w;
        CarpriceText.text = Carprice[1] + " Coins";
        // Unlocks levels 1 through LevelComplets. For example, a value of 3 hides LevelLocks[1] to
        // [3], so LevelLocks needs at least LevelComplets + 1 elements.
        for (int i = 1; i <= PlayerPrefs.GetInt("LevelComplets", 1); i++)
        {
            LevelLocks[i].SetActive(false);
        }

        MusicSlider.value = PlayerPrefs.GetFloat("Music", 1f);
        SoundSlider.value = PlayerPrefs.GetFloat("Sound", 1f);
        SensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity", 1f);
        MusicAudioSorce.volume = MusicSlider.value;
        SoundAudioSorce.volume = SoundSlider.value;
        

        PlayerPrefs.Save();
    }


    /// <summary>
    /// A missing key returns an empty string, which counts as not owned and shows Buy.
    /// </summary>
    public void CheckPlayerCarBuyStatusFunc(string PlayerCar)
    {
        if (PlayerPrefs.GetString(PlayerCar) == "1")
        {
            PlayButton.SetActive(true);
            BuyButton.SetActive(false);
        }
        else
        {
            BuyButton.SetActive(true);
            PlayButton.SetActive(false);
        }
    }

    /// <summary>
    /// Marks the car owned and deducts its price only if affordable. For example, 120 coins and a
    /// price of 100 leave 20. Otherwise the not-enough panel opens.
    /// </summary>
    public void BuyPlayerCarFunc()
    {
        if (PlayerCoins >= PlayerCarsPrices[PlayerCarCounter])
        {
            PlayerPrefs.SetString(PlayerCars[PlayerCarCounter].name, "1");
            BuyButton.SetActive(false);
            PlayButton.SetActive(true);
            PlayerCoins -= PlayerCarsPrices[PlayerCarCounter];
            PlayerCoinsTextFieldFunc();
        }
        else
        {
            NotEnoughPanel.SetActive(true);
        }
        
    }

    /// <summary>
    /// Persists the coin count first, so the labels read it back from prefs.
    /// </summary>
    public void PlayerCoinsTextFieldFunc()
    {
        PlayerPrefs.SetInt("PlayerCoins", PlayerCoins);
        foreach (Text PlayerCointext in PlayerCoinsText)
            PlayerCointext.text = "" + PlayerPrefs.GetInt("PlayerCoins");
    }

    public void GameLink(string URL)
    {
        Application.OpenURL(URL);
    }

}
