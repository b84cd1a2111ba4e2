// Stand-in for the Fyber ad network's SDK (FyberPlugin), with the members the game's Advertise
// class calls. There is no ad network here: every request is answered "not available" a second of
// game time later, as if over the network, unless a test's own call gives that format an ad or an
// error. An ad given plays at once and finishes on the next frame; a banner shows until stopped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat { RewardedVideo, Interstitial, Banner }

    public class Ad
    {
        public AdFormat Format { get; internal set; }
        public bool IsShowing { get; private set; }

        public void Start(Action onFinished)
        {
            IsShowing = true;
            Fyber.Print(Format + " started");
            if (Format == AdFormat.Banner)
                return;
            Engine.Later(0, () =>
            {
                IsShowing = false;
                Fyber.Print(Format + " finished");
                onFinished();
            });
        }

        public void Stop() { IsShowing = false; }
    }

    public static class Fyber
    {
        const float AnswerTime = 1;
        static bool logging;
        static readonly List<Ad> banners = new List<Ad>();

        /// <summary>
        /// Set by a test's own call only: the answer that requests of a format get, null for an ad,
        /// else an error's description. A format not listed has no ad.
        /// </summary>
        public static readonly Dictionary<AdFormat, string> TestFills = new Dictionary<AdFormat, string>();

        public static bool BannerShowing { get { return banners.Exists(b => b.IsShowing); } }

        public static void Start(string appId, string securityToken)
        {
            Print("started " + appId);
        }

        public static void EnableLogging(bool enabled) { logging = enabled; }

        public static void Request(AdFormat format, Action<Ad> onAvailable, Action onNotAvailable, Action<string> onError)
        {
            Print(format + " requested");
            string fill;
            bool filled = TestFills.TryGetValue(format, out fill);
            Engine.Later(AnswerTime, () =>
            {
                if (!filled)
                    onNotAvailable();
                else if (fill != null)
                    onError(fill);
                else
                {
                    Ad ad = new Ad { Format = format };
                    if (format == AdFormat.Banner)
                        banners.Add(ad);
                    onAvailable(ad);
                }
            });
        }

        internal static void Print(string message)
        {
            if (logging)
                Console.Error.WriteLine("Fyber: " + message);
        }
    }
}
