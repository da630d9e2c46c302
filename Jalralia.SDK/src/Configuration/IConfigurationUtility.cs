/*
 * Defines the configuration keys and the get, set and reset-error contract that
 * ConfigurationUtility implements.
 */
namespace Jalralia.SDK.Configuration
{
    /// <summary>
    /// The first four keys are paths, which ConfigurationUtility.SetConfiguration turns into
    /// absolute paths.
    /// </summary>
    public enum JalraliaConfigurationKey
    {
        //#OCR
        OCRBinaryPath = 0,
        ParserPath = 1,
        SDKBinaryPath = 2,
        PDFBinaryPath = 3,
        SDKLicenseKey = 4,
        CollectData = 5
    };

    public interface IConfigurationUtility
    {
        void SetConfiguration(JalraliaConfigurationKey configKey, string configValue);

        void GetConfiguration(JalraliaConfigurationKey configKey, out string configValue);

        void ResetLastError();
    }
}
