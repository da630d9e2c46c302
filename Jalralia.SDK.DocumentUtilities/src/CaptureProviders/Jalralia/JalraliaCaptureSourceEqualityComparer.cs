/*
 * Compares Jalralia capture sources by deferring to the sources' own Equals and GetHashCode, so
 * equality is whatever the source type defines; a null x or obj throws.
 */
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    public class JalraliaCaptureSourceEqualityComparer : IJalraliaCaptureSourceEqualityComparer
    {
        public bool Equals(IJalraliaCaptureSource x, IJalraliaCaptureSource y)
        {
            return x.Equals(y);
        }
        public int GetHashCode(IJalraliaCaptureSource obj)
        {
            return obj.GetHashCode();
        }
    }
}
