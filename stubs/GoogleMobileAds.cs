// Stand-in for the Google Mobile Ads (AdMob) SDK: no ad network. LoadAd loads at once; showing a loaded
// rewarded ad raises opening, started, rewarded and closed, after which it is no longer loaded; an
// interstitial loads and shows. Ad requests carry nothing anywhere.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public enum Gender
    {
        Male
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                return this;
            }

            public Builder SetBirthday(DateTime birthday)
            {
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance = new RewardBasedVideoAd();
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        // Never raised: with no ad network an ad always loads and the player never leaves the app.
#pragma warning disable CS0067
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return instance; }
        }

        /// <summary>A fresh singleton: no handlers, nothing loaded.</summary>
        internal static void Reset()
        {
            instance = new RewardBasedVideoAd();
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            EventHandler<EventArgs> handler = OnAdLoaded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            // Used up before the handlers run, so a handler may load the next ad.
            loaded = false;
            Raise(OnAdOpening);
            Raise(OnAdStarted);
            EventHandler<Reward> rewarded = OnAdRewarded;
            if (rewarded != null)
            {
                rewarded(this, new Reward());
            }
            Raise(OnAdClosed);
        }

        private void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Shows a loaded interstitial, which is then used up.</summary>
        public void Show()
        {
            loaded = false;
        }

        /// <summary>Releases the interstitial; it no longer shows.</summary>
        public void Destroy()
        {
            loaded = false;
        }
    }
}
