// Stand-in for the Umeng analytics SDK, which is not part of this repository: it sends nothing
// and only writes each call to System.Diagnostics.Debug. It has the four calls CommonHelper makes.
using System.Diagnostics;

namespace UmengSDK
{
    public static class UmengAnalytics
    {
        public static void setDebug(bool debug)
        {
            Debug.WriteLine("UmengAnalytics.setDebug(" + debug + ")");
        }

        public static void onLaunching(string appKey, string[] channels)
        {
            Debug.WriteLine("UmengAnalytics.onLaunching(" + appKey + ")");
        }

        public static void onActivated(string appKey, string[] channels)
        {
            Debug.WriteLine("UmengAnalytics.onActivated(" + appKey + ")");
        }

        public static void onEvent(string eventId, string label)
        {
            Debug.WriteLine("UmengAnalytics.onEvent(" + eventId + ", " + label + ")");
        }
    }
}
