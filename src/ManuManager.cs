/*
 * Drives the main menu. Start restores normal time, shows the banner ad and keeps the screen
 * awake. The buttons play a click sound and then open the store pages, or show an ad and load
 * level selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class ManuManager : MonoBehaviour
{
    public AudioClip Click;
    public GameObject loading;
    // Start is called before the first frame update
    void Start()
    {
        // Game scenes can load this menu while timeScale is still 0, so it is set back to 1 here.
        Time.timeScale = 1;
        AdmobScript.BannerBC();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    public void OnPlay()
    {
        AdmobScript.instance.showInterstitial();
        playClickSound();
        SceneManager.LoadScene("LevelSelection");
    }
    public void Rate()
    {
        playClickSound();
        Application.OpenURL("https://store.example/apps/stunt-bike-title");
    }
    public void MoreGame()
    {
        playClickSound();
        Application.OpenURL("https://store.example/developer/studio-one");
    }
    void playClickSound()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Click);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
