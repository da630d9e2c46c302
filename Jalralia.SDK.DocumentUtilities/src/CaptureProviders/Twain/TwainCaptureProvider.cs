/*
 * Wraps a native TWAIN provider handle and turns the native list of data sources into managed
 * capture sources. The constructor checks the window and application identity, creates the native
 * object, and then enumerates the sources. Device connect and remove notices are turned into a
 * TWAIN name from the device's driver key and sent to the matching source, followed by a
 * connection-change event. The native handle stays in m_interopObj until Dispose or the finalizer
 * releases it.
 */
namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
	using global::Jalralia.SDK.Common;
	using global::Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
	using global::Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	public class TwainCaptureProvider : CaptureProvider<ITwainCaptureSource, ITwainCaptureSourceSettings, ITwainCaptureSourceCollection, ITwainCapturePage, ITwainCaptureSourceResult>, ITwainCaptureProvider
	{
		private ITwainWindow m_twainWindow;
		private TwainIdentity m_identity;
		private IntPtr m_interopObj = IntPtr.Zero;

		public TwainCaptureProvider(ITwainWindow twainWindow, TwainIdentity appIdentity) :
				base("TWAIN Capture Provider", new TwainCaptureSourceCollection())
		{
			if (twainWindow.Handle == IntPtr.Zero)
				throw new NullReferenceException("Invalid parent window provided.");

			m_twainWindow = twainWindow;

			if (appIdentity == null)
				throw new NullReferenceException("Invalid application identity provided.");

			m_identity = appIdentity;

			CreateInteropObject();
			QueryDataSources();
		}

		private void CreateInteropObject()
		{
			// This guard lets the method be called again, as QueryDataSources does, without
			// creating a second native provider.
			if (m_interopObj != IntPtr.Zero)
				return;
			
			var identity = new InteropTwainIdentity(m_identity);
			var parent = m_twainWindow.Handle;

			// The native call fills in the identity passed by ref. Its Id is copied back only
			// after the error check, so a failure throws before m_identity changes.
			var result = DocumentUtilitiesInterop.Instance.ncCreateTwainProvider(ref identity, ref parent, ref m_interopObj);

			DocumentUtilitiesInterop.Instance.HandleInteropError(result);

			m_identity.Id = identity.Id; 
		}

		private void QueryDataSources()
		{
			CreateInteropObject();

			var identities = IntPtr.Zero;
			var count = 0U;

			var result = DocumentUtilitiesInterop.Instance.ncGetTwainSourceList(m_interopObj, out identities, out count);

			DocumentUtilitiesInterop.Instance.HandleInteropError(result);
			
			var next = identities;

			// The native list is a packed array of InteropTwainIdentity structs, walked by
			// advancing the pointer one struct size per entry.
			for (var index = 0; index < count; index++)
			{
				var interopIdentity = (InteropTwainIdentity)Marshal.PtrToStructure(next, typeof(InteropTwainIdentity));

				// Entries with a zero Id are skipped but still advance the pointer at the end of
				// the loop. TwainCaptureSource rejects a zero Id anyway.
				if (interopIdentity.Id != 0U)
				{
					// Each source shares the provider's window and its current application
					// identity object.
					ITwainCaptureSource captureSource = new TwainCaptureSource(m_twainWindow, ApplicationIdentity, new TwainIdentity(interopIdentity));

					this.AddCaptureSource(captureSource, new TwainCaptureSourceEqualityComparer());
				}

				next += Marshal.SizeOf(typeof(InteropTwainIdentity));
			}

			// The list is the caller's to release, through the native allocator.
			DocumentUtilitiesInterop.Instance.ncFreeMemory(identities);
		}

		private string GetTwainNameFromDevice(IDevice device)
		{
			// The driver key goes to native code as an unmanaged UTF-16 string. Both buffers are
			// freed before the error check, so they are released even when the call fails and
			// throws.
			var driverKey = Marshal.StringToCoTaskMemUni(device.DriverKey);
			var twainName = IntPtr.Zero;
			var result = DocumentUtilitiesInterop.Instance.ncGetTwainNameFromHardware(m_interopObj, driverKey, out twainName);

			var name = Marshal.PtrToStringUni(twainName);

			DocumentUtilitiesInterop.Instance.ncFreeMemory(twainName);
			Marshal.FreeCoTaskMem(driverKey);
			DocumentUtilitiesInterop.Instance.HandleInteropError(result);

			// PtrToStringUni returns null for a zero pointer, so callers always get a string they
			// can Trim.
			return name ?? string.Empty;
		}

		public IWin32Window Parent
		{
			get
			{
				return m_twainWindow;
			}
		}

		public TwainIdentity ApplicationIdentity
		{
			get
			{
				return m_identity;
			}

			set
			{
				if (value == null)
					throw new NullReferenceException("Application identity cannot be null.");

				m_identity = value;
			}
		}

		public override void NotifyDeviceConnected(IDevice device)
		{
			var name = GetTwainNameFromDevice(device);

			// Blank names are ignored. A name with no matching source also returns quietly,
			// without an event.
			if (name.Trim() != string.Empty)
			{
				var captureSource = this.CaptureSources[name];

				if (captureSource == null)
					return;

				captureSource.NotifyDeviceConnected(device);
				this.RaiseConnectionChangeEvent(captureSource, true);
			}
		}

		public override void NotifyDeviceRemoved(IDevice device)
		{
			var name = GetTwainNameFromDevice(device);

			if (name.Trim() != string.Empty)
			{
				var captureSource = this.CaptureSources[name];

				if (captureSource == null)
					return;

				captureSource.NotifyDeviceRemoved(device);
				this.RaiseConnectionChangeEvent(captureSource, false);
			}
		}

		public override void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			// Zeroing the handle makes a second Dispose call, or the finalizer after Dispose, do
			// nothing.
			if (m_interopObj != IntPtr.Zero)
			{
				DocumentUtilitiesInterop.Instance.ncDisposeTwainProvider(m_interopObj);

				m_interopObj = IntPtr.Zero;
			}

			if (disposing)
				GC.SuppressFinalize(this);
		}

		~TwainCaptureProvider()
		{
			Dispose(false);
		}
	}
}
