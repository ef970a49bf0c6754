// Stand-in for the Heyzap ad service's rewarded videos: no ad network is reached. Fetch readies
// one ad; Show plays it (printed) to the end and tells the listener; then a new Fetch is needed.
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static bool _ready;
        private static AdDisplayListener _listener;

        public static void Fetch()
        {
            _ready = true;
        }

        public static bool IsAvailable()
        {
            return _ready;
        }

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            _listener = listener;
        }

        public static void Show()
        {
            if (!_ready)
                return;
            _ready = false;
            System.Console.WriteLine("Rewarded video played to the end");
            _listener?.Invoke("incentivized_result_complete", "default");
        }
    }
}
