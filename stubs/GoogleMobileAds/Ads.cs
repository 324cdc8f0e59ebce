// Stand-in for the ad plug-in's network side: no ad network is reachable here, so every ad is a
// blank one. A load succeeds at once, a banner prints when it is shown or hidden, and an
// interstitial, once shown, is dismissed at once. A blank ad never fails to load and never takes
// the player out of the game, so AdFailedToLoad and AdLeftApplication are never raised.
using System;
using System.Collections.Generic;

#pragma warning disable 67

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        // 320x50
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public List<string> TestDevices { get; } = new List<string>();
        public List<string> Keywords { get; } = new List<string>();
        public Gender? Gender { get; private set; }
        public DateTime? Birthday { get; private set; }
        public bool? TagForChildDirectedTreatment { get; private set; }
        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                request.TestDevices.Add(deviceId);
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                request.Keywords.Add(keyword);
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                request.Gender = gender;
                return this;
            }

            public Builder SetBirthday(DateTime birthday)
            {
                request.Birthday = birthday;
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                request.TagForChildDirectedTreatment = tagForChildDirectedTreatment;
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    // What a blank banner and a blank interstitial share: their ad unit and their events.
    public abstract class BlankAd
    {
        readonly string kind;
        protected readonly string adUnitId;

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        protected BlankAd(string kind, string adUnitId)
        {
            this.kind = kind;
            this.adUnitId = adUnitId;
        }

        // Prints the load that the ad network would be asked for; a blank ad loads at once.
        public virtual void LoadAd(AdRequest request)
        {
            Console.WriteLine(kind + " " + adUnitId + " loaded, test devices: " + string.Join(", ", request.TestDevices));
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        // The blank ad is opened, then dismissed at once.
        protected void OpenAndDismiss()
        {
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : BlankAd
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId)
        {
        }

        public void Show()
        {
            Console.WriteLine("banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("banner hidden");
        }
    }

    public class InterstitialAd : BlankAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId)
        {
        }

        public override void LoadAd(AdRequest request)
        {
            loaded = true;
            base.LoadAd(request);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Console.WriteLine("interstitial " + adUnitId + " shown");
            OpenAndDismiss();
        }
    }
}
