using DocumentUtilitiesInterop = Jalralia.SDK.DocumentUtilities.DocumentUtilitiesInterop;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// Factory for creating settings object.
    /// </summary>
    public abstract class JalraliaCaptureSourceSettingsFactory : CaptureSourceSettingsFactory
    {
    }
}
