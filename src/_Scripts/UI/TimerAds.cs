/*
 * Countdown button for ad coins. The timer starts at starttimer and counts down with unscaled
 * time, so timeScale changes do not slow it. The button stays disabled while time remains, and the
 * label shows mm:ss. AdDone shows a rewarded video when one is available, else an interstitial
 * with an immediate reward, else "No Ads". Every path restarts the countdown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace _Scripts.UI
{
public class TimerAds : MonoBehaviour
{
    /// <summary>
    /// Static, so every TimerAds shares it; a change applies at the next reset.
    /// </summary>
    public static float starttimer = 120f;
    float timer;
    public Button GetCoins;
    private string timerFormatted;

    public Text timertxt;
    void Start()
    {
        timer = starttimer;
    }

    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.unscaledDeltaTime;
            GetCoins.interactable = false;
        }
        else
        {
            GetCoins.interactable = true;
        }
        // Example: 125 seconds shows "02:05". A slightly negative remainder such as -0.01 seconds
        // gives 0 minutes and 0 seconds, which shows "00:00".
        TimeSpan time = TimeSpan.FromSeconds(timer);
        timerFormatted = string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
        timertxt.text = timerFormatted;
    }

	public void AdDone () {
		if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            // The reward for this path is granted in CompleteMethod, only when the video reports
            // completion.
            Advertisements.Instance.ShowRewardedVideo(CompleteMethod);
        }
        else if (Advertisements.Instance.IsInterstitialAvailable())
        {
            Advertisements.Instance.ShowInterstitial();
			_UIBase.ShellManager.Instance.stopUpdateMoney = true;
			int getMoneyCount = _Scripts.CsvDataUtil.GlobalCsv.Get().diaCountAD;
			int havemoney = LocalDataManager.GetLocalData(LocalDataType.Money, 10);
			LocalDataManager.SetLocalData(LocalDataType.Money, havemoney + getMoneyCount);
			LocalDataManager.UpdateVideoTime();
			_UIBase.ShellManager.Instance.ShowDialogGetMoney();
			timer = starttimer;
        }
        else
        {
            timertxt.text = "No Ads";
            timer = starttimer;
        }
	}


    /// <summary>
    /// A video that was not completed grants nothing but still restarts the countdown.
    /// </summary>
    void CompleteMethod(bool completed, string advertiser)
    {
        if (completed)
        {
            _UIBase.ShellManager.Instance.stopUpdateMoney = true;
            int getMoneyCount = _Scripts.CsvDataUtil.GlobalCsv.Get().diaCountAD;
            int havemoney = LocalDataManager.GetLocalData(LocalDataType.Money, 20);
            LocalDataManager.SetLocalData(LocalDataType.Money, havemoney + getMoneyCount);
            LocalDataManager.UpdateVideoTime();
            _UIBase.ShellManager.Instance.ShowDialogGetMoney();
            timer = starttimer;
        }
        else
        {
            timertxt.text = "No Ads";
            timer = starttimer;
        }
    }
}
}
