/*
 * Handles the bike's trigger contacts: each ring touched plays a sound, is destroyed, lowers the
 * shared GameManager's remaining-ring count and adds 2 coins. The last ring shows an ad, unlocks a
 * level, opens the complete panel and freezes play two seconds later through levelComplete.
 * Touching water freezes time and opens the failed panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectingRings : MonoBehaviour
{

    public GameManager manager;
    public AudioClip coiner;
    public AudioSource coinsound;

    // Use this for initialization
    void Start()
    {
        manager = FindObjectOfType<GameManager>();
        coinsound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Ring"))
        {
            coinsound.PlayOneShot(coiner);
            Destroy(other.gameObject);
            manager.counter -= 1;
            manager.totalcoins += 2;
            // Counter starts at the level's target from GameManager.Start, so on level 0 (target
            // 5) the fifth ring lands here.
            if (manager.counter <= 0)
            {
                if (PlayerPrefs.GetInt("level") % 2 == 0)
                {
                    UnityAdsHelper.ShowAd();
                }
                else
                {
                    AdmobScript.instance.showInterstitial();
                }
                manager.counter = 0;
                // Adds one unlocked level only when the current level is the highest unlocked one,
                // so replaying an earlier level leaves ulevels as it is.
                if (PlayerPrefs.GetInt("level") >= PlayerPrefs.GetInt("ulevels"))
                {
                    PlayerPrefs.SetInt("ulevels", PlayerPrefs.GetInt("ulevels") + 1);
                }
                manager.completepanel.SetActive(true);
                // Stops the countdown so GameManager.Update cannot reach zero time and open the
                // failed panel after a win.
                manager.CancelInvoke("CalculateTime");
                Invoke("levelComplete", 2f);
            }
        }

        if (other.gameObject.CompareTag("Water"))
        {
            Time.timeScale = 0;
            manager.failedpanel.SetActive(true);
        }
    }

    public void levelComplete()
    {
        manager.Bike.GetComponent<Rigidbody>().isKinematic = true;
        Time.timeScale = 0;
    }

}
