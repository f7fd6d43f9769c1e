/*
 * Adds 1500 saved coins per completed rewarded video while enabled, with the handler removed on
 * disable so inactive objects aren't called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class RewardScript : MonoBehaviour
{
    public Text coins;
    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += OnRewardedComplete;
    }
    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= OnRewardedComplete;
    }
    public void OnRewardedComplete()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 1500);
        coins.text = PlayerPrefs.GetInt("Coins", 0).ToString();
    }


}
