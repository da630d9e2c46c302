/*
 * Wraps the native configuration library as a lazily created, process-wide singleton. Every read
 * of Instance runs Load. A new SDK path set through ConfigurationUtility therefore reloads the
 * library from the new folder before the next call. SetupDelegates then binds the set, get and
 * reset-error exports after the shared ones.
 */
using System;
using System.Runtime.InteropServices;

using Jalralia.SDK.Common;

namespace Jalralia.SDK.Configuration
{
    /// <summary>
    /// Jalralia Configuration Interop Class
    /// </summary>
    class ConfigurationInterop : JalraliaInteropWrapper
    {
        #region "Constants"
        /// <summary>
        /// File name only; Load joins it to the configured SDK folder or to the assembly's folder.
        /// </summary>
        private const string FrameworkConfigurationDll = "Jalralia.Configuration.C.dll"; 
        #endregion

        //SINGLETON TIME
        private static volatile ConfigurationInterop _instance;
        /// <summary>
        /// Guards creation and the Load call; Load also takes the base class's own static lock
        /// inside this one.
        /// </summary>
        private static object _syncRoot = new Object();

        public static ConfigurationInterop Instance
        {
            get
            {
                // Load runs on every access, not just at creation, which is how path changes are
                // picked up; when the path is unchanged it returns at once.
                lock (_syncRoot)
                {
                    if (_instance == null)
                        _instance = new ConfigurationInterop();

                    _instance.Load(FrameworkConfigurationDll);

                    return _instance;
                }
            }
        }
        #region "Delegates"

        public delegate void ncResetLastErrorDelegate();

        /// <summary>
        /// The value is marshalled as a UTF-16 string, and the returned code is meant for
        /// HandleInteropError.
        /// </summary>
        public delegate JalraliaInteropError ncSetConfigurationDelegate(JalraliaConfigurationKey inItemName, [MarshalAs(UnmanagedType.LPWStr)] string inItemValue);

        /// <summary>
        /// The native side writes out a pointer to a wide string, which callers read with
        /// GetString.
        /// </summary>
        public delegate JalraliaInteropError ncGetConfigurationDelegate(JalraliaConfigurationKey inItemName, out IntPtr outItemValue);

        public delegate JalraliaInteropError ncGetDataCollectorDelegate(out IntPtr outDataCollector);

        public delegate JalraliaInteropError ncCreateDataCollectorDelegate(out IntPtr outDataCollector, string moduleName);

        public delegate JalraliaInteropError ncReleaseDataCollectorDelegate();

        #endregion

        #region "Property Wrappers"

        public ncSetConfigurationDelegate ncSetConfiguration { get { return _ncSetConfiguration; } }

        private ncSetConfigurationDelegate _ncSetConfiguration = null;

        public ncGetConfigurationDelegate ncGetConfiguration { get { return _ncGetConfiguration; } }

        private ncGetConfigurationDelegate _ncGetConfiguration = null;

        #endregion

        #region "Member Delegates"

        public ncResetLastErrorDelegate ncResetLastError { get { return m_resetLastError; } }

        private ncResetLastErrorDelegate m_resetLastError = null;

        #endregion

        protected override void SetupDelegates()
        {
            // The base exports are bound first, so error handling works for calls made through the
            // delegates bound here.
            base.SetupDelegates();
            _ncSetConfiguration = GetFunction<ncSetConfigurationDelegate>("ncSetConfiguration");
            _ncGetConfiguration = GetFunction<ncGetConfigurationDelegate>("ncGetConfiguration");

            m_resetLastError = GetFunction<ncResetLastErrorDelegate>("ncResetLastError");
        }
    }
}
