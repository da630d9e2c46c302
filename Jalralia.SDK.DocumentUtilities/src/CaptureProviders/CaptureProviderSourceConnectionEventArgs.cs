/*
 * Event arguments for a source connecting or disconnecting. The provider and source come from the
 * base classes, and this class adds only the connection flag.
 */
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders
{
    public class CaptureProviderSourceConnectionEventArgs<
            TSource, TSettings, TSourceCollection, TPage, TResult
            > : CaptureProviderSourceEventArgs<TSource, TSettings, TSourceCollection, TPage, TResult>
            where TSource : ICaptureSource<TSettings, TPage, TResult>
            where TSettings : ICaptureSourceSettings
            where TSourceCollection : ICaptureSourceCollection<TSource, TSettings, TPage, TResult>
            where TPage : ICapturePage
            where TResult : ICaptureSourceResult
    {
        /// <summary>
        /// Passes the provider and source up to CaptureProviderSourceEventArgs, which passes the
        /// provider further up, and then records the flag.
        /// </summary>
        public CaptureProviderSourceConnectionEventArgs(
            ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult> captureProvider,
            TSource captureSource,
            bool connected) : base(captureProvider, captureSource)
        {
            m_connected = connected;
        }
        /// <summary>
        /// Returns the flag exactly as passed to the constructor; true means connected.
        /// </summary>
        public bool Connected
        {
            get
            {
                return m_connected;
            }
        }

        #region Private Members
        private bool m_connected;
        #endregion
    }
}
