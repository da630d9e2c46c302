/*
 * Gets and sets native configuration values through a static singleton. Each call is forwarded to
 * ConfigurationInterop.Instance, and failure codes become exceptions through HandleInteropError.
 * Setting SDKBinaryPath also changes the folder the interop wrapper loads its library from.
 */
using System;
using System.IO;
using System.Reflection;
using Jalralia.SDK.Common;

namespace Jalralia.SDK.Configuration
{
    public sealed class ConfigurationUtility : IConfigurationUtility
    {
        private static readonly ConfigurationUtility m_instance = null;
        /// <summary>
        /// Read by JalraliaInteropWrapper.Load; holds the value exactly as passed, before it is
        /// made absolute below.
        /// </summary>
        internal static string m_sdkPath = string.Empty;

        static ConfigurationUtility()
        {
            m_instance = new ConfigurationUtility();
        }

        private ConfigurationUtility()
        {
        }

        public static ConfigurationUtility Instance
        {
            get
            {
                return m_instance;
            }
        }

        public void SetConfiguration(JalraliaConfigurationKey configKey, string configValue)
        {
            // Stored before the Instance call below, so that call reloads the native library from
            // the new folder, and the new value is then sent to that freshly loaded library.
            if (configKey == JalraliaConfigurationKey.SDKBinaryPath)
                m_sdkPath = configValue;

            switch (configKey)
            {
                case JalraliaConfigurationKey.OCRBinaryPath:
                case JalraliaConfigurationKey.ParserPath:
                case JalraliaConfigurationKey.SDKBinaryPath:
                case JalraliaConfigurationKey.PDFBinaryPath:
                    // Path keys are resolved against the assembly's folder, so 'ocr' becomes
                    // '<assembly folder>\ocr'. A blank value is passed on unchanged, and a null
                    // value for a path key throws on Trim.
                    Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    if (configValue.Trim() != string.Empty)
                        configValue = Path.GetFullPath(configValue);
                    break;
            }

            JalraliaInteropWrapper.JalraliaInteropError err = ConfigurationInterop.Instance.ncSetConfiguration(configKey, configValue);

            ConfigurationInterop.Instance.HandleInteropError(err);
        }

        public void GetConfiguration(JalraliaConfigurationKey configKey, out string configValue)
        {
            IntPtr ptrConfigValue = IntPtr.Zero;
            configValue = string.Empty;
            JalraliaInteropWrapper.JalraliaInteropError err = ConfigurationInterop.Instance.ncGetConfiguration(configKey, out ptrConfigValue);
            ConfigurationInterop.Instance.HandleInteropError(err);

            // Passes false, so the native buffer is copied but not freed here.
            configValue = ConfigurationInterop.Instance.GetString(ptrConfigValue, false);
        }

        public void ResetLastError()
        {
            ConfigurationInterop.Instance.ncResetLastError();
        }
    }
}
