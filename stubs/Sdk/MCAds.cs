// Stand-in for the MC ads plugin (MCAdsPlugin): a placement that always has an ad, and whose Show finishes it at once; with the environment variable SKATE_NO_ADS set, the ads service has no ad to give.
using System;

namespace MCAdsPlugin
{
    public class AdPlacement
    {
        bool showing;
        readonly bool noAd = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SKATE_NO_ADS"));

        public AdPlacement(string id) { this.id = id; }

        public string id { get; }
        /// <summary>Stand-in specific: whether an ad is loaded (true by default).</summary>
        public bool ready = true;
        /// <summary>How many times Show has run.</summary>
        public int showCount;

        /// <summary>Raised with the placement id when a shown ad is finished.</summary>
        public event Action<string> Finished;
        /// <summary>Raised with the placement id when Show finds the ads service has no ad to give.</summary>
        public event Action<string> NoAd;

        public bool IsReady() => ready;
        public bool IsShowing() => showing;

        public void Show()
        {
            showCount++;
            if (noAd)
            {
                NoAd?.Invoke(id);
                return;
            }
            showing = true;
            try { Finished?.Invoke(id); }
            finally { showing = false; }
        }
    }
}
