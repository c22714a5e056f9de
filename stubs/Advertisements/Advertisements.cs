// Stands in for Unity Ads (UnityEngine.Advertisements). A plain stand-in written from the game's
// calls: an interstitial is reported as one line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            EngineHost.Say("interstitial ad shown");
        }
    }
}
