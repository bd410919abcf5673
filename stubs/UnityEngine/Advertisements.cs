// A stand-in of Unity Ads: it shows no ad, it only says which one would be shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId)
        {
            System.Console.WriteLine("[ad] " + placementId);
        }
    }
}
