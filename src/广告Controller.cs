/*
 * Toggles two buttons for the rewarded video. Load requests an ad and swaps to Show; Show plays
 * the ad through 广告Manager and swaps back. The ad arrives later through a listener, and a Show
 * pressed before that does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class 广告Controller : MonoBehaviour
{
    [Header("激励视频")]
    public Button button激励Load;
    public Button button激励Show;
    // Start is called before the first frame update
    void Start()
    {
        button激励Load.onClick.AddListener(OnButton激励Load);
        button激励Show.onClick.AddListener(OnButton激励Show);
    }

    void OnButton激励Load()
    {
        广告Manager.广告.LoadRewardAd();
        button激励Load.gameObject.SetActive(false);
        button激励Show.gameObject.SetActive(true);
        Debug.Log("Load");
    }
    void OnButton激励Show()
    {
        广告Manager.广告.ShowRewardAd();
        button激励Load.gameObject.SetActive(true);
        button激励Show.gameObject.SetActive(false);
        Debug.Log("Show");
    }
}
