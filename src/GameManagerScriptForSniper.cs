/*
 * Sets up a level of a second game mode. Start hides the banner (as Awake also does), then uses
 * the saved level to place the player at its spawn point, activate that level's object and pick a
 * CheckPoint value from a table. The other methods are button handlers for pausing, resuming,
 * restarting, going to the next level, returning home and opening store pages. Several of them
 * show an interstitial ad before loading a scene.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.SceneManagement;

public class GameManagerScriptForSniper : MonoBehaviour
{
    public GameObject[] SpwanPlayer;
    public GameObject Player;
    public GameObject PauseDail;
    public GameObject[] Levels;
    /// <summary>
    /// Set from the level table in Start; levels 0 to 14 map to values from 1 to 4.
    /// </summary>
    public int CheckPoint;
    /// <summary>
    /// Holds the saved level index read in Start.
    /// </summary>
    public int Check;
    // Start is called before the first frame update
    private void Awake()
    {
        AdmobScript.Hidee();
    }
    void Start()
    {
        AdmobScript.Hidee();
        Check = PlayerPrefs.GetInt("level");
        Player.transform.position = SpwanPlayer[PlayerPrefs.GetInt("level")].transform.position;
        Player.transform.rotation = SpwanPlayer[PlayerPrefs.GetInt("level")].transform.rotation;
        Levels[PlayerPrefs.GetInt("level")].SetActive(true);
        // A level outside 0 to 14 matches no case, so CheckPoint keeps the value it already had.
        switch (PlayerPrefs.GetInt("level"))
        {
            case 0:
                CheckPoint = 1;
                break;
            case 1:
                CheckPoint = 2;
                break;
            case 2:
                CheckPoint = 3;
                break;
            case 3:
                CheckPoint = 1;
                break;
            case 4:
                CheckPoint = 1;
                break;
            case 5:
                CheckPoint = 1;
                break;
            case 6:
                CheckPoint = 1;
                break;
            case 7:
                CheckPoint = 1;
                break;
            case 8:
                CheckPoint = 1;
                break;
            case 9:
                CheckPoint = 1;
                break;
            case 10:
                CheckPoint = 1;
                break;
            case 11:
                CheckPoint = 2;
                break;
            case 12:
                CheckPoint = 4;
                break;
            case 13:
                CheckPoint = 1;
                break;
            case 14:
                CheckPoint = 4;
                break;
        }
    }
    public void Rate()
    {
        Application.OpenURL("https://store.example/apps/shooter-title");
    }
    public void MoreGames()
    {
        Application.OpenURL("https://store.example/developer/studio-two");
    }
    public void OnRestart()
    {
        AdmobScript.instance.showInterstitial();
        SceneManager.LoadScene("Loading");
    }
    public void Home()
    {
        // Even levels show the imported SDK's interstitial and odd levels the helper's ad, before
        // the menu scene loads.
        if (PlayerPrefs.GetInt("level") % 2 == 0)
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else
        {
            UnityAdsHelper.ShowAd();
        }
        SceneManager.LoadScene("MainManu");
    }
    public void Pause()
    {
        PauseDail.SetActive(true);
        // A zero timeScale halts physics and scaled-time updates until Resume sets it back to 1.
        Time.timeScale = 0;
    }
    public void Resume()
    {
        PauseDail.SetActive(false);
        Time.timeScale = 1;
    }
    public void OnNext()
    {
        AdmobScript.instance.showInterstitial();
        PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
        // Both values rise together on every call, so ulevels goes up even when an earlier level
        // is replayed.
        PlayerPrefs.SetInt("ulevels", PlayerPrefs.GetInt("ulevels") + 1);
        SceneManager.LoadScene("loading");
    }
    // Update is called once per frame
    void Update()
    {
    }
}
