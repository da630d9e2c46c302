using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
    /// <summary>
    /// The TWAIN data sources of a provider, found by name or by identity.
    /// </summary>
    public class TwainCaptureSourceCollection : CaptureSourceCollection<ITwainCaptureSource, ITwainCaptureSourceSettings, ITwainCapturePage, ITwainCaptureSourceResult>, ITwainCaptureSourceCollection
    {
        /// <summary>
        /// Returns null when no source has that identity.
        /// </summary>
        public ITwainCaptureSource this[TwainIdentity identity]
        {
            get
            {
                lock (m_sourceLock)
                {
                    foreach (var source in this.InternalList)
                    {
                        if (source.Identity.Equals(identity))
                            return source;
                    }
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// Two TWAIN sources are the same when their identities are equal.
    /// </summary>
    public class TwainCaptureSourceEqualityComparer : ICaptureSourceEqualityComparer<ITwainCaptureSource, ITwainCaptureSourceSettings, ITwainCapturePage, ITwainCaptureSourceResult>
    {
        public bool Equals(ITwainCaptureSource x, ITwainCaptureSource y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(ITwainCaptureSource obj)
        {
            return obj.Identity.GetHashCode();
        }
    }
}
