// Stand-in for the Chartboost ad SDK: no ad network is reached, so no interstitial is ever cached.
namespace ChartboostSDK {
    public class CBLocation {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost {
        public static bool hasInterstitial(CBLocation location) => false;

        public static void showInterstitial(CBLocation location) {
            System.Console.WriteLine("Chartboost: an interstitial would show here");
        }
    }
}
