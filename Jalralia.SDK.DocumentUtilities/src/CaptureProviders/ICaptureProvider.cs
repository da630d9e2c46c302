using System;
using System.Collections.Generic;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders
{
	/// <summary>
	/// A set of providers that can be looked up by name; the type parameters have to match the ones
	/// used by each provider it holds.
	/// </summary>
	public interface ICaptureProviderCollection<
		/* i.e. JalraliaCaptureSource, JalraliaCaptureSourceSettings, JalraliaCaptureSourceResult */
        TSource,
        TSettings,
		TSourceCollection,
        TPage,
        TResult> 
		: ICollection<ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult>>
        where TSource : ICaptureSource<TSettings, TPage, TResult>
		where TSettings : ICaptureSourceSettings 
		where TSourceCollection : ICaptureSourceCollection<TSource, TSettings, TPage, TResult>
        where TPage : ICapturePage
		where TResult : ICaptureSourceResult
    {
		/// <summary>
		/// The string indexer gives access by provider Name, in addition to the ICollection
		/// members.
		/// </summary>
		ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult> this[string name] { get; }
    }

    /// <summary>
    /// Defines a Capture provider
    /// </summary>
	///  <typeparam name="TSource">The source accessed through this provider</typeparam>
	///  <typeparam name="TSettings">The type of settings for <typeparamref name="TSource"/></typeparam>
	///  <typeparam name="TResult">The result type for <typeparamref name="TSource"/></typeparam>
	public interface ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult>
		: IDeviceReceiver
		, IDisposable
		where TSource : ICaptureSource<TSettings, TPage, TResult>
		where TSettings : ICaptureSourceSettings 
		where TSourceCollection : ICaptureSourceCollection<TSource, TSettings, TPage, TResult>
		where TPage : ICapturePage
		where TResult : ICaptureSourceResult
	{
        /// <summary>
        /// Occurs when the connection of a source changes
        /// </summary>
		event EventHandler<CaptureSourceConnectionChangeEventArgs<TSource, TSettings, TPage, TResult>> OnSourceConnectionChange;

        /// <summary>
        /// Gets the name of this Capture Provider
        /// </summary>
		string Name { get; }

        /// <summary>
        /// Gets the Capture sources available through this provider
        /// </summary>
		TSourceCollection CaptureSources { get; }
	}
}
