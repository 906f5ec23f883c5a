// Stand-in for the MC ads plugin (MCAdsPlugin): a placement that always has an ad, and whose Show finishes it at once.
using System;

namespace MCAdsPlugin
{
    public class AdPlacement
    {
        bool showing;

        public AdPlacement(string id) { this.id = id; }

        public string id { get; }
        /// <summary>Stand-in specific: whether an ad is loaded (true by default).</summary>
        public bool ready = true;
        /// <summary>How many times Show has run.</summary>
        public int showCount;

        /// <summary>Raised with the placement id when a shown ad is finished.</summary>
        public event Action<string> Finished;

        public bool IsReady() => ready;
        public bool IsShowing() => showing;

        public void Show()
        {
            showing = true;
            showCount++;
            try { Finished?.Invoke(id); }
            finally { showing = false; }
        }
    }
}
