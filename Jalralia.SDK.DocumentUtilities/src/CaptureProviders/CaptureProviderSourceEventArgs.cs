/*
 * Event arguments that name both a provider and one of its capture sources.
 * CaptureProviderEventArgs holds the provider, and this class adds the source.
 */
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders
{
    public class CaptureProviderSourceEventArgs<
            TSource, TSettings, TSourceCollection, TPage, TResult
            > : CaptureProviderEventArgs<TSource, TSettings, TSourceCollection, TPage, TResult>
            where TSource : ICaptureSource<TSettings, TPage, TResult>
            where TSettings : ICaptureSourceSettings
            where TSourceCollection : ICaptureSourceCollection<TSource, TSettings, TPage, TResult>
            where TPage : ICapturePage
            where TResult : ICaptureSourceResult
    {
        /// <summary>
        /// Hands the provider to the base constructor and keeps the source as given, with no null
        /// check.
        /// </summary>
        public CaptureProviderSourceEventArgs(
            ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult> captureProvider,
            TSource captureSource) : base(captureProvider)
        {
            m_source = captureSource;
        }
        public TSource CaptureSource
        {
            get
            {
                return m_source;
            }
        }

        #region Private Members
        /// <summary>
        /// Written only by the constructor, so CaptureSource always returns the instance passed in.
        /// </summary>
        private TSource m_source;
        #endregion
    }
}
