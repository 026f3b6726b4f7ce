/*
 * Runs one level of the bike game. Start uses the saved level to place the bike at its spawn
 * point, activate that level's object and set the ring target and time limit. A repeating
 * CalculateTime call then counts time down once per second. Update refreshes the labels every
 * frame, and when time runs out it shows an ad and the failed panel and freezes play. The
 * remaining methods are button handlers for pausing, resuming, restarting, moving on, going home
 * and opening store pages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Rings still to collect; CollectingRings lowers it and treats zero or below as a win.
    /// </summary>
    public int counter;
    /// <summary>
    /// Static, so it keeps its value across scene loads; Start resets it only for levels 0 through
    /// 14.
    /// </summary>
    public static int time;
    public CollectingRings cr;
    public GameObject completepanel;
    public GameObject failedpanel;
    public GameObject pausepanel;
    public GameObject GameCompletePanel;
    public GameObject loading;
    public GameObject Bike;
    public Text scoretext;
    public Text cointext;
    public Text timetext;
    public int totalcoins;
    public GameObject[] SpawnPoints;
    public GameObject[] Levels;
    // Start is called before the first frame update
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1;
        // The first tick comes after 2 seconds, then one per second of scaled time, so the count
        // stops while timeScale is 0; CollectingRings cancels it by this name.
        InvokeRepeating("CalculateTime", 2, 1);
        cr = FindObjectOfType<CollectingRings>();
        // SpawnPoints and Levels are indexed directly by the saved level, so each needs an entry
        // for every level that can be reached.
        Bike.transform.position = SpawnPoints[PlayerPrefs.GetInt("level")].transform.position;
        Bike.transform.rotation = SpawnPoints[PlayerPrefs.GetInt("level")].transform.rotation;
        Levels[PlayerPrefs.GetInt("level")].SetActive(true);
        // Sets the ring target and the seconds allowed; a level outside 0 to 14 matches no case
        // and leaves both as they were.
        switch (PlayerPrefs.GetInt("level"))
        {
            case 0:
                counter = 5;
                time = 100;
                break;
            case 1:
                counter = 8;
                time = 100;
                break;
            case 2:
                counter = 10;
                time = 100;
                break;
            case 3:
                counter = 12;
                time = 120;
                break;
            case 4:
                counter = 14;
                time = 120;
                break;
            case 5:
                counter = 15;
                time = 120;
                break;
            case 6:
                counter = 16;
                time = 130;
                break;
            case 7:
                counter = 18;
                time = 150;
                break;
            case 8:
                counter = 20;
                time = 150;
                break;
            case 9:
                counter = 22;
                time = 150;
                break;
            case 10:
                counter = 24;
                time = 160;
                break;
            case 11:
                counter = 25;
                time = 160;
                break;
            case 12:
                counter = 26;
                time = 180;
                break;
            case 13:
                counter = 28;
                time = 200;
                break;
            case 14:
                counter = 30;
                time = 200;
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        scoretext.text = counter + "  ";
        cointext.text = totalcoins + "  ";
        timetext.text = time + "";

        // Checking activeSelf makes this branch run once: after the panel opens, later frames skip
        // it and do not show the ad again.
        if (time <= 0 && !failedpanel.activeSelf)
        {
            // Even levels show one ad network's interstitial and odd levels the other's, the same
            // split as in CollectingRings and OnHome.
            if (PlayerPrefs.GetInt("level") % 2 == 0)
            {
                UnityAdsHelper.ShowAd();
            }
            else
            {
                AdmobScript.instance.showInterstitial();
            }
            timetext.text = 0 + "";
            failedpanel.SetActive(true);
            Time.timeScale = 0;
        }
    }
    public void OnHome()
    {
        loading.SetActive(true);
        if (PlayerPrefs.GetInt("level") % 2 == 0)
        {
            UnityAdsHelper.ShowAd();
        }
        else
        {
            AdmobScript.instance.showInterstitial();
        }
        SceneManager.LoadScene("MainManu");
    }
    public void Restart()
    {
        loading.SetActive(true);
        SceneManager.LoadScene("Environment");
    }
    public void NextLevel()
    {
        loading.SetActive(true);
        // Only the level index advances here; ulevels is raised by CollectingRings when the last
        // ring is taken.
        PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
        SceneManager.LoadScene("Environment");
    }
    public void RateUs()
    {
        Application.OpenURL("https://store.example/apps/stunt-bike-title");
    }
    public void MoreGames()
    {
        Application.OpenURL("https://store.example/developer/studio-one");
    }

    public void OnPause()
    {
        AdmobScript.instance.showInterstitial();
        // Freezes physics and the scaled-time countdown until OnResume sets the scale back to 1.
        Time.timeScale = 0;
        pausepanel.SetActive(true);
    }
    public void OnResume()
    {
        Time.timeScale = 1;
        pausepanel.SetActive(false);
    }
    public void CalculateTime()
    {
        time -= 1;
    }
}
