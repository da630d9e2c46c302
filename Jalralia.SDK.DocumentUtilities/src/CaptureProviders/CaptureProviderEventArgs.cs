/*
 * Base event arguments that carry the capture provider an event concerns; the source and
 * connection variants build on it by adding fields.
 */
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using System;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders
{
    public class CaptureProviderEventArgs<
            TSource, TSettings, TSourceCollection, TPage, TResult
            > : EventArgs where TSource : ICaptureSource<TSettings, TPage, TResult>
            where TSettings : ICaptureSourceSettings
            where TSourceCollection : ICaptureSourceCollection<TSource, TSettings, TPage, TResult>
            where TPage : ICapturePage
            where TResult : ICaptureSourceResult
    {
        /// <summary>
        /// Stores the provider as given, with no null check, and the CaptureProvider property
        /// returns it unchanged.
        /// </summary>
        public CaptureProviderEventArgs(ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult> captureProvider)
        {
            m_provider = captureProvider;
        }
        public ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult> CaptureProvider
        {
            get
            {
                return m_provider;
            }
        }

        #region Private Members
        /// <summary>
        /// Set only in the constructor, so the provider cannot change afterwards.
        /// </summary>
        private ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult> m_provider;
        #endregion
    }
}
