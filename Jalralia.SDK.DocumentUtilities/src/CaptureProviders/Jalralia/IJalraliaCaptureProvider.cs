using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// Defines the Jalralia capture provider.
    /// </summary>
    public interface IJalraliaCaptureProvider
        : ICaptureProvider<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCaptureSourceCollection, IJalraliaCapturePage, IJalraliaCaptureSourceResult>
    {
    }

    /// <summary>
    /// Defines a page acquired by a Jalralia capture source.
    /// </summary>
    public interface IJalraliaCapturePage : ICapturePage
    {
    }

    /// <summary>
    /// Defines the settings of a Jalralia capture source.
    /// </summary>
    public interface IJalraliaCaptureSourceSettings : ICaptureSourceSettings
    {
    }

    /// <summary>
    /// Decides whether two Jalralia capture sources are the same source.
    /// </summary>
    public interface IJalraliaCaptureSourceEqualityComparer
        : ICaptureSourceEqualityComparer<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>
    {
    }
}
