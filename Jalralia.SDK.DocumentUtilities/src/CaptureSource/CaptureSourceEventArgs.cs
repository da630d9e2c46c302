/*
 * Base event arguments that carry the capture source an event concerns;
 * JalraliaCaptureSourceButtonEventArgs, for one, derives from it.
 */
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using System;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource
{
    public partial class CaptureSourceEventArgs<TSource, TSettings, TPage, TResult> : EventArgs
        where TSource : ICaptureSource<TSettings, TPage, TResult>
        where TSettings : ICaptureSourceSettings
        where TPage : ICapturePage
        where TResult : ICaptureSourceResult
    {
        private TSource m_captureSource;

        /// <summary>
        /// Keeps the source as given, with no null check, and the CaptureSource property returns
        /// it.
        /// </summary>
        public CaptureSourceEventArgs(TSource captureSource)
        {
            m_captureSource = captureSource;
        }

        public TSource CaptureSource
        {
            get
            {
                return m_captureSource;
            }
        }
    }
}
