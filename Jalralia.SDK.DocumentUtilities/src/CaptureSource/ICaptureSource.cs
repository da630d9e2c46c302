using System.Collections.Generic;
using System;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource
{
	/// <summary>
	/// Sources can be reached by enumerating the collection or by Name through the string indexer.
	/// </summary>
	public interface ICaptureSourceCollection<
		TSource, /* i.e. JalraliaCaptureSource */
        TSettings,
		TPage,
		TResult>
		: ICollection<TSource>
		where TSource : ICaptureSource<TSettings, TPage, TResult>
		where TSettings : ICaptureSourceSettings
		where TPage : ICapturePage
		where TResult : ICaptureSourceResult
	{
		TSource this[string name] { get; }
	}

	/// <summary>
	/// Defines a capture source
	/// </summary>
	/// <typeparam name="TSettings">The source settings type</typeparam>
	/// <typeparam name="TResult">The result type</typeparam>
	public interface ICaptureSource<TSettings, TPage, TResult>
		: IDeviceReceiver
		, IDisposable
		where TSettings : ICaptureSourceSettings
		where TPage : ICapturePage
		where TResult : ICaptureSourceResult
	{
		/// <summary>
		/// Occurs when the source connectivity has changed
		/// </summary>
        event EventHandler<CaptureSourceConnectionChangeEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>> OnConnectionChange;

        /// <summary>
        /// Occurs when an acquire operation has been completed
        /// </summary>
		event EventHandler<CaptureSourceOperationEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>> OnAcquireComplete;

		/// <summary>
		/// Raised once for each page, before OnAcquireComplete, while pages are still coming in.
		/// </summary>
		event EventHandler<CaptureSourceAcquirePageEventArgs<ICaptureSource<TSettings, TPage, TResult>, TSettings, TPage, TResult>> OnAcquirePageComplete;

        /// <summary>
        /// Gets the source name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets whether the source is available (e.g. powered on and connected)
        /// </summary>
		bool IsAvailable { get; }

        /// <summary>
        /// Gets whether the source has been opened
        /// </summary>
        /// <see cref="Load()"/>
		bool IsLoaded { get; }

        /// <summary>
        /// Gets the source settings
        /// </summary>
		TSettings Settings { get; }

        /// <summary>
        /// Opens the source for acquisition
        /// </summary>
        void Load();

        /// <summary>
        /// Closes the source
        /// </summary>
        void Unload();

        /// <summary>
        /// Cancels any current acquisition
        /// </summary>
        void Cancel();

        /// <summary>
        /// Starts an acquire operation based on the defined <see cref="Settings"/>
        /// </summary>
        /// <see cref="Settings"/>
        void Acquire();
    }
}
