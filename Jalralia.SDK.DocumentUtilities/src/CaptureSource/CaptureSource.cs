/*
 * Base class for capture sources. Derived classes implement Load, Unload, Cancel and Acquire, and
 * report progress by calling the protected Raise methods. Those methods publish connection
 * changes, each acquired page and the final result to subscribers. Device and power notifications
 * arrive through the virtual IDeviceReceiver hooks, which do nothing unless a derived class
 * overrides them.
 */
namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource
{
    #region

    using System;
    using DeviceManager;
    using Settings;

    #endregion

    public abstract class CaptureSource<TSettings, TPage, TResult>
        : ICaptureSource<TSettings, TPage, TResult>, IDeviceReceiver, IDisposable
            where TSettings : ICaptureSourceSettings
            where TPage : ICapturePage
            where TResult : ICaptureSourceResult
    {


        #region ICaptureSource

        public abstract string Name { get; }

        public abstract bool IsAvailable { get; }

        public abstract bool IsLoaded { get; }

        public abstract TSettings Settings { get; }

        /// <summary>
        /// Each backing delegate starts as an empty anonymous handler, so invoking it with no
        /// subscribers is a no-op rather than a NullReferenceException. That is why the Raise
        /// methods need no null check.
        /// </summary>
        private EventHandler<CaptureSourceConnectionChangeEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>> OnConnectionChangeEvent =
            delegate { };

        private EventHandler<CaptureSourceOperationEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>> OnAcquireCompleteEvent =
            delegate { };

        private EventHandler<CaptureSourceAcquirePageEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>> OnAcquirePageCompleteEvent =
            delegate { };

        /// <summary>
        /// The explicit accessors keep the backing delegates private, so derived classes can fire
        /// these events only through the Raise methods.
        /// </summary>
        public event EventHandler<CaptureSourceConnectionChangeEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>> OnConnectionChange
        {
            add { OnConnectionChangeEvent += value; }
            remove { OnConnectionChangeEvent -= value; }
        }

        public event EventHandler<CaptureSourceOperationEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>> OnAcquireComplete
        {
            add { OnAcquireCompleteEvent += value; }
            remove { OnAcquireCompleteEvent -= value; }
        }

        public event EventHandler<CaptureSourceAcquirePageEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>> OnAcquirePageComplete
        {
            add { OnAcquirePageCompleteEvent += value; }
            remove { OnAcquirePageCompleteEvent -= value; }
        }

        public abstract void Load();

        public abstract void Unload();

        public abstract void Cancel();

        public abstract void Acquire();

        #endregion


        #region DeviceReceiver

        /// <summary>
        /// The default hooks are empty, so a source reacts to device connection, removal, suspend
        /// or resume only if it overrides them.
        /// </summary>
        public virtual void NotifyDeviceConnected(IDevice device) { }

        public virtual void NotifyDeviceRemoved(IDevice device) { }

        public virtual void NotifySystemSuspend() { }

        public virtual void NotifySystemResume() { }

        #endregion


        #region Protected Methods

        /// <summary>
        /// Handlers run synchronously on the caller's thread, with this as both sender and the
        /// source in the args. If a handler throws, the exception reaches the raising code and
        /// later handlers are skipped.
        /// </summary>
        protected void RaiseOnConnectionChange(bool connected)
        {
            OnConnectionChangeEvent(this, new CaptureSourceConnectionChangeEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>(this, connected));
        }

        protected void RaiseOnAcquirePageComplete(TPage page)
        {
            OnAcquirePageCompleteEvent(this, new CaptureSourceAcquirePageEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>(this, page));
        }

        protected void RaiseOnAcquireComplete(TResult result)
        {
            OnAcquireCompleteEvent(this, new CaptureSourceOperationEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>(this, result));
        }

        #endregion


        #region IDisposable

        /// <summary>
        /// Dispose does nothing here; derived classes override it to release what they hold.
        /// </summary>
        public virtual void Dispose() { }

        #endregion
    }
}
