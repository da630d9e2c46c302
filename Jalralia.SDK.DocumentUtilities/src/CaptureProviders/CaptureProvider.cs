/*
 * Base class for capture providers. It owns a name and a caller-supplied collection of capture
 * sources, and it adds a source only when no equal one is already present. It passes system
 * suspend and resume on to every source it holds, and lets subclasses raise a connection-change
 * event. Adding a source and the suspend and resume loops take the same lock, so a source is never
 * added while one of those loops walks the collection. Subclasses must implement Dispose and may
 * override the device notifications, which do nothing here.
 */
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;
using System;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders
{
    public abstract class CaptureProvider<
        TSource, TSettings, TSourceCollection, TPage, TResult
        > : ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult>
        where TSource : ICaptureSource<TSettings, TPage, TResult>
        where TSettings : ICaptureSourceSettings
        where TSourceCollection : ICaptureSourceCollection<TSource, TSettings, TPage, TResult>
        where TPage : ICapturePage
        where TResult : ICaptureSourceResult
    {
        #region Private and Protected Members
        #region Private Members
        private string m_name;
        private TSourceCollection m_captureSources;
        /// <summary>
        /// Static, so this one lock is shared by every provider with the same type arguments rather
        /// than held per instance.
        /// </summary>
        private static readonly object m_sourceLock = new object();
        #endregion

        #region Protected Members
        /// <summary>
        /// Skips the add when the comparer reports any existing source equal to the new one. For
        /// example, adding a source the comparer equates with one already held leaves the
        /// collection's count unchanged. The duplicate check is a linear scan over all held
        /// sources.
        /// </summary>
        protected void AddCaptureSource(TSource source, ICaptureSourceEqualityComparer<TSource, TSettings, TPage, TResult> comparer)
        {
            lock (m_sourceLock)
            {
                foreach (var src in m_captureSources)
                {
                    if (comparer.Equals(src, source))
                    {
                        return;
                    }
                }
                m_captureSources.Add(source);
            }
            
        }
        #endregion
        #endregion

        #region ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult>
        public event EventHandler<CaptureSourceConnectionChangeEventArgs<TSource, TSettings, TPage, TResult>> OnSourceConnectionChange
        {
            add { m_sourceConnectionChangeEvent += value; }
            remove { m_sourceConnectionChangeEvent -= value; }
        }
        /// <summary>
        /// Starts as a no-op delegate, so RaiseConnectionChangeEvent can invoke it without a null
        /// check even when there are no subscribers. Handlers run synchronously on the thread that
        /// raises the event.
        /// </summary>
        private EventHandler<CaptureSourceConnectionChangeEventArgs<TSource, TSettings, TPage, TResult>> m_sourceConnectionChangeEvent = (sender, e) => { };

        protected CaptureProvider(string name, TSourceCollection sourceList)
        {
            m_name = name;
            m_captureSources = sourceList;
        }
        protected void RaiseConnectionChangeEvent(TSource captureSource, bool connected)
        {
            m_sourceConnectionChangeEvent(this, new CaptureSourceConnectionChangeEventArgs<TSource, TSettings, TPage, TResult>(captureSource, connected));
        }
        public string Name
        {
            get
            {
                return m_name;
            }
        }
        public TSourceCollection CaptureSources
        {
            get
            {
                return m_captureSources;
            }
        }
        public abstract void Dispose();
        #endregion

        #region IDeviceReceiver
        /// <summary>
        /// Empty by default; subclasses override it to react to devices.
        /// </summary>
        public virtual void NotifyDeviceConnected(IDevice device)
        {
            
        }

        public virtual void NotifyDeviceRemoved(IDevice device)
        {
            
        }

        public virtual void NotifySystemSuspend()
        {
            lock (m_sourceLock)
            {
                foreach (var source in m_captureSources)
                {
                    source.NotifySystemSuspend();
                }
            }
        }

        public virtual void NotifySystemResume()
        {
            lock (m_sourceLock)
            {
                foreach (var source in m_captureSources)
                {
                    source.NotifySystemResume();
                }
            }
        }
        #endregion
    }
}
