/*
 * Runs the main menu. Awake writes per-launch values to PlayerPrefs: language, the rate-us panel,
 * the daily bonus and first-run toggle defaults. Start copies those values onto the toggle sprites
 * and the camera-size slider, then opens the main panel. Update keeps the coin counter and the ad
 * and donation buttons in step with network state. Every panel switch goes through Reset first,
 * and Appodeal's rewarded-video callbacks show or hide the ShowAds button.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour, IRewardedVideoAdListener
{
    public GameObject PanelMain;

    public GameObject PanelLVL;

    public GameObject PanelSettings;

    public GameObject PanelSlots;

    public GameObject PanelDayBonus;

    public GameObject ShowAds;

    public GameObject PanelBuyCoins;

    public GameObject PanelRateUs;

    public GameObject BTNDonat;

    /// <summary>
    /// On and Off are used by the sound and slow-motion buttons, On2 and Off2 by the blood button;
    /// a stored value of 0 shows the On sprite.
    /// </summary>
    public Sprite On; public Sprite Off; public Sprite On2; public Sprite Off2;

    public Image SoundBtn, SlowmoBtn, BloodBtn;

    public Text MoneyText;

    public Slider CamSize;

    /// <summary>
    /// When isMoreCoins is set, Start overwrites the saved Money with this value rather than adding
    /// to it.
    /// </summary>
    public int MoreCoins;

    public bool isMoreCoins;

    /// <summary>
    /// Seconds accumulated while online; on reaching 20 it triggers a check for a loaded rewarded
    /// video and is cleared.
    /// </summary>
    public float j = 0;

    void Awake()
    {
        Appodeal.setRewardedVideoCallbacks(this);
        // Language 0 is stored for Russian, Ukrainian and Belarusian system languages and 1 for
        // every other; it is rewritten on each Awake.
        if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian)
        {
            PlayerPrefs.SetInt("language", 0);
        }
        else if (Application.systemLanguage == SystemLanguage.Belarusian)
        {
            PlayerPrefs.SetInt("language", 0);
        }
        else
        {
            PlayerPrefs.SetInt("language", 1);
        }

        // The rate-us panel appears on every menu load until OpenGoogleApp stores 5S as 1;
        // CloseRateUs alone does not stop it.
        if (PlayerPrefs.GetInt("5S") == 0)
        {
            PanelRateUs.SetActive(true);
        }
        else
        {
            PanelRateUs.SetActive(false);
        }
        // TheDay holds only the day of the month, so 0 means it was never saved. A launch on a
        // different day shows the bonus panel again; Day is only reset here, at 6, and never
        // increased.
        if (PlayerPrefs.GetInt("TheDay") == 0)
        {
            PlayerPrefs.SetInt("TheDay", System.DateTime.Today.Day);
            PlayerPrefs.SetInt("Day", 1);
            PanelDayBonus.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("TheDay") != System.DateTime.Today.Day)
        {
            PlayerPrefs.SetInt("TheDay", System.DateTime.Today.Day);
            if (PlayerPrefs.GetInt("Day") == 6)
            {
                PlayerPrefs.SetInt("Day", 1);
            }
            PanelDayBonus.SetActive(true);
        }
        // First-run defaults: Blood and Slowmo start at 1, which Start shows with the Off sprites.
        if (PlayerPrefs.GetInt("Raiting") == 0)
        {
            PlayerPrefs.SetInt("Blood", 1);
            PlayerPrefs.SetInt("Slowmo", 1);
            PlayerPrefs.SetInt("Raiting", 1);

        }
    }
    void Start()
    {
        if (PlayerPrefs.GetInt("Slowmo") == 0)
        {
            SlowmoBtn.sprite = On;
        }
        else
        {
            SlowmoBtn.sprite = Off;
        }
        if (PlayerPrefs.GetInt("BGM") == 0)
        {
            SoundBtn.sprite = On;
        }
        else
        {
            SoundBtn.sprite = Off;
        }
        if (PlayerPrefs.GetInt("Blood") == 0)
        {
            BloodBtn.sprite = On2;
        }
        else
        {
            BloodBtn.sprite = Off2;
        }

        // An unset key reads as 0, so on first run the slider's scene value is stored; after that
        // the saved value drives the slider.
        if (PlayerPrefs.GetFloat("Camsize") <= 0)
        {
            PlayerPrefs.SetFloat("Camsize", CamSize.value);
        }
        else
        {
            CamSize.value = PlayerPrefs.GetFloat("Camsize");
        }

        // Shows the ad button at once if a video is already loaded; otherwise Update or
        // onRewardedVideoLoaded shows it later.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
            {
                ShowAds.SetActive(true);
            }
        }
        // Runs after the sprites are set, so the menu opens on the main panel with the others
        // hidden.
        BackTomainMenu();
        if (isMoreCoins)
        {
            PlayerPrefs.SetInt("Money", MoreCoins);
        }
    }
    void Update()
    {
        
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            BTNDonat.SetActive(true);
            // At 60 frames per second j gains about 0.0167 a frame and reaches 20 after roughly
            // 1200 frames; it does not advance while offline.
            j += 1 * Time.deltaTime;
            if(j >= 20)
            {
                if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
                {
                    ShowAds.SetActive(true);
                }
                j = 0;
            }
        }
        else
        {
            BTNDonat.SetActive(false);
        }
        // Rewritten every frame, so any change to Money shows without an explicit refresh.
        MoneyText.text = PlayerPrefs.GetInt("Money").ToString();
    }
    /// <summary>
    /// Hides the switchable panels but leaves the day-bonus and rate-us panels as they are. Unity
    /// also sends a message named Reset in the editor when the component is reset.
    /// </summary>
    void Reset()
    {
        PanelMain.SetActive(false);
        PanelLVL.SetActive(false);
        PanelSettings.SetActive(false);
        PanelSlots.SetActive(false);
        PanelBuyCoins.SetActive(false);
    }

    public void CamSizeFunc()
    {
        PlayerPrefs.SetFloat("Camsize", CamSize.value);
    }

    public void LoadRedactor()
    {
        // Only stores the scene name in SplashUpDown's static field and raises its flag; no scene
        // is loaded in this method.
        SplashUpDown.LoadedScene = "Redactor";
        SplashUpDown.startTimer = true;
    }

    public void LoadLVL(string name)
    {
        SplashUpDown.LoadedScene = name;
        SplashUpDown.startTimer = true;
    }

    public void OpenLVL()
    {
        Reset();
        PanelLVL.SetActive(true);
    }

    public void OpenSettings()
    {
        Reset();
        PanelSettings.SetActive(true);
    }
    public void BackTomainMenu()
    {
        Reset();
        PanelMain.SetActive(true);
    }
    
    public void BGMOnOff()
    {
        // 0 becomes 1 with the Off sprite, and anything else becomes 0 with the On sprite; the
        // blood and slow-motion toggles follow the same pattern.
        if(PlayerPrefs.GetInt("BGM") == 0)
        {
            PlayerPrefs.SetInt("BGM",1);
            SoundBtn.sprite = Off;
        }
        else
        {
            PlayerPrefs.SetInt("BGM", 0);
            SoundBtn.sprite = On;
        }
    }
    public void BloobOnOff()
    {
        if (PlayerPrefs.GetInt("Blood") == 0)
        {
            PlayerPrefs.SetInt("Blood", 1);
            BloodBtn.sprite = Off2;
        }
        else
        {
            PlayerPrefs.SetInt("Blood", 0);
            BloodBtn.sprite = On2;
        }
    }
    public void SlowmoOnOff()
    {
        if (PlayerPrefs.GetInt("Slowmo") == 0)
        {
            PlayerPrefs.SetInt("Slowmo",1);
            SlowmoBtn.sprite = Off;
        }
        else
        {
            PlayerPrefs.SetInt("Slowmo", 0);
            SlowmoBtn.sprite = On;
        }
    }
    public void OpenSlots()
    {
        // Shows the video without checking isLoaded, and opens the slots panel without calling
        // Reset, so any panel already open stays visible.
        Appodeal.show(Appodeal.REWARDED_VIDEO);
        ShowAds.SetActive(false);
        PanelSlots.SetActive(true);
    }

    public void ShowADS()
    {
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
            // The 500 coins are credited right after show is requested; onRewardedVideoFinished
            // only prints.
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 500);
            PanelBuyCoins.SetActive(false);
        }
    }
    public void Exit()
    {
        Application.Quit();
    }

    public void OpenBuyCoinsPanel()
    {
        PanelBuyCoins.SetActive(true);
    }
    public void CloseBuyCoinsPanel()
    {
        PanelBuyCoins.SetActive(false);
    }
    public void OpenGoogleApp()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        // Storing 5S as 1 keeps Awake from showing the rate-us panel again.
        PlayerPrefs.SetInt("5S", 1);
        PanelRateUs.SetActive(false);
    }
    public void CloseRateUs()
    {
        PanelRateUs.SetActive(false);
    }
    public void OpenYoutube()
    {
        Application.OpenURL("https://www.youtube.com/channel/example");
    }
    public void OpenSAAPART()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=example");
    }
    public void SetMoneyBTN()
    {
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 1000000);
    }

    public void onRewardedVideoLoaded(bool isPrecache)
    {
        // Shows the ad button as soon as a video loads, without waiting for Update's 20-second
        // check.
        ShowAds.SetActive(true);
    }

    public void onRewardedVideoFailedToLoad()
    {
        print("Video failed");
    }

    public void onRewardedVideoShown()
    {
        ShowAds.SetActive(false);
    }

    public void onRewardedVideoClosed(bool finished)
    {
        print("Video closed");
    }

    public void onRewardedVideoFinished(double amount, string name)
    {
        print("Reward: " + amount + " " + name);
    }

}
