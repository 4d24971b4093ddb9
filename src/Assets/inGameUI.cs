/*
 * Drives the in-game menus. Start freezes time behind the start menu, and buttPlug is called with
 * a button name to unpause, pause, reload or change scenes. Other code calls victory or failure to
 * stop time and show an end panel, and warningMenuFunc to show a message. Sound and mission
 * progress are kept in PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class inGameUI : MonoBehaviour
{

    public GameObject startMenu;

    public GameObject pauseMenu;

    public GameObject victoryMenu;

    public GameObject failureMenu;

    public GameObject warningMenu;

    public GameObject switchButton;

    public GameObject tutorialSwipe;

    public GameObject tutorialShoot;

    public Text eBomber;

    public Text eEnemy;

    public Text efriend;

    public Text eScore;

    public Text warningText;

    public GameObject BackgroundMusic;

    public GameObject EndingMusic;

    public GameObject EndingSadMusic;

    private void Start()
    {
        startMenu.SetActive(true);
        pauseMenu.SetActive(false);
        victoryMenu.SetActive(false);
        failureMenu.SetActive(false);
        warningMenu.SetActive(false);
        // The switch button is hidden only when the "Rocket" pref is 0 and a button is assigned,
        // so an empty reference is skipped.
        if (PlayerPrefs.GetInt("Rocket", 0) == 0 && switchButton)
        {
            switchButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            BackgroundMusic.SetActive(true);
        }
        else
        {
            BackgroundMusic.SetActive(false);
        }
        AdmobAd.Instance().HideBannerAd();
        // Time stays frozen until buttPlug("Start") sets timeScale back to 1.
        Time.timeScale = 0f;
    }

    private void interstitial()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
    }

    public void warningMenuFunc(string msg)
    {
        // Turning the panel off before on re-runs its enable handlers, so a warning shown while
        // another is visible starts over.
        warningMenu.SetActive(false);
        warningMenu.SetActive(true);
        warningText.text = msg;
    }

    public void victory(int bk, int ek, int fs)
    {
        GetComponent<transactionManager>().deposit(PlayerPrefs.GetInt("Reward", 0));
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            EndingMusic.SetActive(true);
        }
        else
        {
            EndingMusic.SetActive(false);
        }
        // Marks the mission after the stored "Mission" number: if "Mission" is 3, "Mission 4" is
        // set to 1.
        PlayerPrefs.SetInt("Mission " + (PlayerPrefs.GetInt("Mission") + 1), 1);
        eBomber.text += bk;
        eEnemy.text += ek;
        efriend.text += fs;
        // Appending an int puts its digits after the label's existing caption; with bk 2, ek 3 and
        // fs 1 the score is 100 + 30 + 20 = 150.
        eScore.text += bk * 50 + ek * 10 + fs * 20;
        Time.timeScale = 0.0001f;
        victoryMenu.SetActive(true);
    }

    public void failure()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            EndingSadMusic.SetActive(true);
        }
        else
        {
            EndingSadMusic.SetActive(false);
        }
        Time.timeScale = 0f;
        failureMenu.SetActive(true);
    }

    public void buttPlug(string name)
    {
        if (name == "Pause")
        {
            GC.Collect();
            Time.timeScale = 0f;
            pauseMenu.SetActive(true);
        }
        else if (name == "Resume")
        {
            Time.timeScale = 1f;
            interstitial();
            pauseMenu.SetActive(false);
        }
        else if (name == "Restart")
        {
            // timeScale carries over to the next scene, so it is reset to 1 before loading, or a
            // scene that does not reset it would stay frozen.
            interstitial();
            Time.timeScale = 1f;
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (name == "Quit")
        {
            interstitial();
            Time.timeScale = 1f;
            Application.LoadLevel(0);
        }
        else if (name == "Start")
        {
            Time.timeScale = 1f;
            startMenu.SetActive(false);
            if (PlayerPrefs.GetInt("Virgin", 0) == 0)
            {
                // The "Virgin" pref limits this to the first start. WaitForSeconds uses scaled
                // time, so the steps at 1, 5 and 10 seconds are held back while the game is
                // paused.
                StartCoroutine(tutorialFunc(0, 1f));
                StartCoroutine(tutorialFunc(1, 5f));
                StartCoroutine(tutorialFunc(2, 10f));
                PlayerPrefs.SetInt("Virgin", 1);
            }
        }
        else if (name == "Next")
        {
            interstitial();
            Time.timeScale = 1f;
            Application.LoadLevel("Mission Scene");
        }else if (name == "Rate"){
            Application.OpenURL( "https://play.google.com/store/apps/details?id=com.example.navalgame");
        }
    }

    private  IEnumerator tutorialFunc(int i, float t)
    {
        // Step 0 shows the swipe hint, step 1 swaps it for the shoot hint, and step 2 hides the
        // shoot hint.
        yield return new WaitForSeconds(t);
        if (i == 0)
        {
            tutorialSwipe.SetActive(true);
        }
        if (i == 1)
        {
            tutorialSwipe.SetActive(false);
            tutorialShoot.SetActive(true);
        }
        if (i == 2)
        {
            tutorialShoot.SetActive(false);
        }
    }
}
