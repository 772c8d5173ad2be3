/*
 * Manages a banner ad at the top of the screen that persists across scenes. On iPhone and Android,
 * Start begins loading a smart banner. The banner is shown only after it has loaded, while
 * StartShowingAds has requested it, and as long as no purchase was recorded. HideAds and Purchased
 * withdraw the request, and Purchased also blocks any later showing.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class VallanorAdMngr : MonoBehaviour
{
    bool bUserAvailable = false;

    BannerView bannerGoogle = null;
    bool bGoogleBannerLoaded = false;

    bool bUserPurchased = false;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.Android)
        {
            InitGoogleBanner();
        }
    }

    void InitGoogleBanner()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/NNNNNNNNNN";

        // Create a smart banner at the top of the screen.
        bannerGoogle = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        // Register for ad events.
        bannerGoogle.AdLoaded += onGoogleBannerLoaded;
        bannerGoogle.LoadAd(createGoogleRequest());
    }

    // Returns a default ad request.
    AdRequest createGoogleRequest()
    {
        return new AdRequest.Builder().Build();
    }

    // Callback methods

    void onGoogleBannerLoaded(object sender, EventArgs args)
    {
        bGoogleBannerLoaded = true;
        // HideAds clears bUserAvailable, so the value is saved and restored. This shows the banner
        // on load only if it had been requested earlier.
        bool bTemp = bUserAvailable;
        HideAds();
        bUserAvailable = bTemp;
        ShowAds();
    }

    private void ShowAds()
    {
        if (bUserPurchased)
        {
            return;
        }

        if (bUserAvailable == false)
        {
            return;
        }

        if (bGoogleBannerLoaded)
        {
            bannerGoogle.Show();
            return;
        }
    }

    public void StartShowingAds()
    {
        if (bUserPurchased)
            return;

        bUserAvailable = true;
        ShowAds();
    }

    public void HideAds()
    {
        bUserAvailable = false;

        if (bGoogleBannerLoaded)
        {
            bannerGoogle.Hide();
        }
    }

    public void Purchased()
    {
        bUserPurchased = true;
        HideAds();
        // Clearing the loaded flag makes later HideAds calls skip bannerGoogle.Hide, and makes
        // ShowAds show nothing.
        bGoogleBannerLoaded = false;
    }
}
