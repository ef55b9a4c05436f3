// Stand-in for the ad SDK. It always has a video; like a native ad plug-in it answers by sending
// a message to the object named UILoading. Interstitials and banners only log.
using UnityEngine;

namespace GA
{
    public static class Ads
    {
        public static void ShowVideo()
        {
            Debug.Log("[ads] video watched");
            GameObject.Find("UILoading").SendMessage("ResultVideo");
        }

        // scene is "Main" or "Gift": the answer goes to HasVideoInMain or HasVideoInGift.
        public static void HasVideo(string scene)
        {
            GameObject.Find("UILoading").SendMessage("HasVideoIn" + scene);
        }

        public static void ShowInterstitial(string scene)
        {
            Debug.Log("[ads] interstitial " + scene);
        }

        public static void ShowBanner()
        {
            Debug.Log("[ads] banner shown");
        }

        public static void HideBanner()
        {
            Debug.Log("[ads] banner hidden");
        }
    }
}
