/*
 * Fires ad calls when the menu wakes and handles the level button. On the first press it shows the
 * ads object, and on later presses an interstitial, before loading "Level Selection".
 */
using UnityEngine;

public class Main_Menu_Controller : MonoBehaviour
{

    public GameObject ads;

    void Awake()
    {
        AddsCalling.SplasAds();
        AddsHandlerReference.AddsHandler.ShowBannerAdd();
        AddsHandlerReference.AddsHandler.ChacheChartBoost();
        AddsHandlerReference.AddsHandler.ShowUnityAddVideo();
    }

    public void SelectLevel()
    {
        // GetInt gives 0 for a missing key, so only the first press ever takes this branch.
        if (PlayerPrefs.GetInt("ACU") == 0)
        {
            ads.SetActive(true);
            PlayerPrefs.SetInt("ACU", 1);
        }
        else
        {
            AdMediator.showInterstitial();
        }
        Application.LoadLevel("Level Selection");
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
    }

}
