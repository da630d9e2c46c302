/*
 * Wraps one native TWAIN data source and raises managed events for its pages and completion. The
 * constructor checks the identities and window, then creates the native object with two callbacks.
 * Acquire pushes the settings, installs the parent window as a message filter, and starts
 * acquisition. While filtering, PreFilterMessage passes window messages to native code, which
 * calls __AcquireCallback for each page and __TwainComplete at the end; completion removes the
 * filter again. Load, Unload, Acquire and SetSettings take one static lock, so calls are
 * serialized across every source in the process.
 */
namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
	using global::Jalralia.SDK.Common;
	using global::Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
	using global::Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	public class TwainCaptureSource : CaptureSource<ITwainCaptureSourceSettings, ITwainCapturePage, ITwainCaptureSourceResult>, ITwainCaptureSource
	{
		/// <summary>
		/// The delegates are kept in fields so the garbage collector does not reclaim them while
		/// native code still holds their function pointers.
		/// </summary>
		private DocumentUtilitiesInterop.ncCaptureSourceAcquireCallback m_acquireCallback;
		private DocumentUtilitiesInterop.ncTwainAcquireCompleteCallback m_twainCompleteCallback;
		private TwainIdentity m_identity;
		private TwainIdentity m_appIdentity;
		private IntPtr m_parentHandle;
		private ITwainWindow m_parent;
		private bool m_available;
		private bool m_loaded;
		private bool m_settingsSet;
		private ITwainCaptureSourceSettings m_settings;
		private IntPtr m_interopObj = IntPtr.Zero;
		/// <summary>
		/// Because the lock is static, one source's Load or Acquire blocks every other source's.
		/// </summary>
		private static readonly object m_deviceLock = new object();



		public TwainCaptureSource(ITwainWindow twainWindow, TwainIdentity appIdentity, TwainIdentity sourceIdentity)
		{
			if (appIdentity == null || sourceIdentity == null)
				throw new NullReferenceException("Twain identity cannot be null.");

			// A zero Id is treated as invalid, the same value the provider skips when enumerating.
			if (sourceIdentity.Id == 0U)
				throw new ArgumentException("Invalid Twain identity provided.", "identity");

			if (twainWindow.Handle == IntPtr.Zero)
				throw new NullReferenceException("Invalid parent window provided.");

			m_appIdentity = appIdentity;
			m_identity = sourceIdentity;
			m_parent = twainWindow;

			CreateInteropObject();
		}

		private void CreateInteropObject()
		{
			if (m_interopObj != IntPtr.Zero)
				return;

			m_acquireCallback = new DocumentUtilitiesInterop.ncCaptureSourceAcquireCallback(__AcquireCallback);
			m_twainCompleteCallback = new DocumentUtilitiesInterop.ncTwainAcquireCompleteCallback(__TwainComplete);

			var identity = new InteropTwainIdentity(this.ApplicationIdentity);

			m_parentHandle = this.Parent.Handle;

			var result = DocumentUtilitiesInterop.Instance.ncCreateTwainCaptureSource(ref m_parentHandle, ref identity, new InteropTwainIdentity(this.Identity), m_acquireCallback, m_twainCompleteCallback, ref m_interopObj);

			DocumentUtilitiesInterop.Instance.HandleInteropError(result);

			// TwainIdentity is a reference type, so writing Id here also updates the object the
			// caller passed in, such as the provider's application identity.
			m_appIdentity.Id = identity.Id;
		}




		private void __TwainComplete(TwainReturnCode result, IntPtr resultDescription)
		{
			// The filter is removed first, so no further window messages reach native code once
			// acquisition has ended.
			if (this.Parent.IsFiltering)
			{
				this.Parent.IsFiltering = false;
				Application.RemoveMessageFilter(this.Parent);
			}

			var captureSourceResult = CaptureSourceResult.Failure;

			// Success maps to Success and OperationCancelled to Cancelled. Any other return code
			// maps to Failure.
			switch (result)
			{
				case TwainReturnCode.Success:
				{
					captureSourceResult = CaptureSourceResult.Success;
					break;
				}

				case TwainReturnCode.OperationCancelled:
				{
					captureSourceResult = CaptureSourceResult.Cancelled;
					break;
				}

				default:
				{
					captureSourceResult = CaptureSourceResult.Failure;
					break;
				}
			}

			var description = DocumentUtilitiesInterop.Instance.GetString(resultDescription, false);

			this.RaiseOnAcquireComplete(new TwainCaptureSourceResult(result, captureSourceResult, description));
		}

		private void __AcquireCallback(IntPtr frontBuffer, Int32 frontBufferSize, IntPtr rearBuffer, Int32 rearBufferSize)
		{
			Byte[] frontBufferData = null;
			if (IntPtr.Zero != frontBuffer)
			{
				// Memory pressure is raised only for buffers that are present. It tells the
				// collector about the large managed copies, and it is removed once the page has
				// been handed on.
				GC.AddMemoryPressure(frontBufferSize);
				frontBufferData = new Byte[frontBufferSize];
				Marshal.Copy(frontBuffer, frontBufferData, 0, frontBufferSize);
			}

			Byte[] rearBufferData = null;
			if (IntPtr.Zero != rearBuffer)
			{
				GC.AddMemoryPressure(rearBufferSize);
				rearBufferData = new Byte[rearBufferSize];
				Marshal.Copy(rearBuffer, rearBufferData, 0, rearBufferSize);
			}

			// A copy is made before the event is raised because the native buffers are not used
			// after this callback returns. The page number passed is always 1.
			this.NotifyAcquirePageComplete(new TwainCapturePage(frontBufferData, rearBufferData, 1));

			frontBufferData = null;
			rearBufferData = null;

			if (frontBufferSize > 0)
				GC.RemoveMemoryPressure(frontBufferSize);

			if (rearBufferSize > 0)
				GC.RemoveMemoryPressure(rearBufferSize);
			GC.Collect();
		}

		private void NotifyAcquirePageComplete(ITwainCapturePage page)
		{
			this.RaiseOnAcquirePageComplete(page);
		}

		private void SetAvailability(bool available)
		{
			m_available = available;
		}

		private void SetLoaded(bool loaded)
		{
			m_loaded = loaded;
		}

		private void SetSettings(ITwainCaptureSourceSettings settings)
		{
			if (settings == null)
				throw new NullReferenceException("The capture source settings cannot be null.");

			lock (m_deviceLock)
			{
				m_settings = settings;
				m_settingsSet = true;
			}
		}

		private ITwainCaptureSourceSettings GetCaptureSourceSettings()
		{
			CreateInteropObject();

			return new TwainCaptureSourceSettings(new TwainSettingsFactory(m_interopObj));
		}

		private string GetTwainNameFromDevice(IDevice device)
		{
			var driverKey = Marshal.StringToCoTaskMemUni(device.DriverKey);
			var twainName = IntPtr.Zero;
			var result = DocumentUtilitiesInterop.Instance.ncGetTwainNameFromHardware(m_interopObj, driverKey, out twainName);

			var name = Marshal.PtrToStringUni(twainName);

			DocumentUtilitiesInterop.Instance.ncFreeMemory(twainName);
			Marshal.FreeCoTaskMem(driverKey);
			DocumentUtilitiesInterop.Instance.HandleInteropError(result);

			return name ?? string.Empty;
		}

		public ITwainWindow Parent
		{
			get
			{
				return m_parent;
			}
		}

		public TwainIdentity ApplicationIdentity
		{
			get
			{
				return m_appIdentity;
			}

			set
			{
				if (value == null)
					throw new NullReferenceException("Twain identity cannot be null.");

				m_appIdentity = value;
			}
		}

		public TwainIdentity Identity
		{
			get
			{
				return m_identity;
			}
		}

		public bool PreFilterMessage(ref Message msg)
		{
			this.CreateInteropObject();

			// Under IMessageFilter, a true result means native code consumed the message and
			// WinForms will not dispatch it further.
			return DocumentUtilitiesInterop.Instance.ncProcessTwainMessage(m_interopObj, ref msg);
		}

		#region ICaptureSource Members

		public override string Name
		{
			get
			{
				return m_identity.ProductName;
			}
		}

		public override bool IsAvailable
		{
			get
			{
				return m_available;
			}
		}

		public override bool IsLoaded
		{
			get
			{
				return m_loaded;
			}
		}

		public override ITwainCaptureSourceSettings Settings
		{
			get
			{
				// Settings are built lazily the first time, through a factory bound to the native
				// handle, and then cached.
				if (!m_settingsSet)
					SetSettings(GetCaptureSourceSettings());

				return m_settings;
			}
		}

		public override void Load()
		{
			// This check runs outside the lock, so two threads can both pass it. The second one
			// then loads again inside the lock.
			if (this.IsLoaded)
				return;

			lock (m_deviceLock)
			{
				this.CreateInteropObject();
				var result = DocumentUtilitiesInterop.Instance.ncLoadCaptureSource(m_interopObj);
				DocumentUtilitiesInterop.Instance.HandleInteropError(result);
				SetAvailability(true);
				SetLoaded(true);
			}
		}

		public override void Unload()
		{
			// Unload needs the source to be both available and loaded. Unloading clears only the
			// loaded flag, so availability stays true.
			if (!this.IsAvailable || !this.IsLoaded)
				return;

			this.Cancel();

			lock (m_deviceLock)
			{
				this.CreateInteropObject();
				var result = DocumentUtilitiesInterop.Instance.ncUnloadCaptureSource(m_interopObj);
				DocumentUtilitiesInterop.Instance.HandleInteropError(result);
				SetLoaded(false);
			}
		}

		public override void Cancel()
		{
			// not supported for Twain
		}

		public override void Acquire()
		{
			lock (m_deviceLock)
			{
				this.CreateInteropObject();
				// Reading Settings may call SetSettings, which takes m_deviceLock again. C# locks
				// are reentrant, so this does not deadlock.
				var settings = new InteropTwainCaptureSourceSettings(this.Settings);
				var result = DocumentUtilitiesInterop.Instance.ncSetTwainCaptureSourceSettings(m_interopObj, settings);
				DocumentUtilitiesInterop.Instance.HandleInteropError(result);

				// IsFiltering lives on the shared parent window, so the same filter is never added
				// twice.
				if (!Parent.IsFiltering)
				{
					Parent.IsFiltering = true;
					Application.AddMessageFilter(this.Parent);
				}

				result = DocumentUtilitiesInterop.Instance.ncAcquireCaptureSource(m_interopObj);

				// If acquisition fails to start, the filter is removed before the error is thrown,
				// so the window does not keep forwarding messages.
				if (result != JalraliaInteropWrapper.JalraliaInteropError.None)
				{
					if (Parent.IsFiltering)
					{
						Parent.IsFiltering = false;
						Application.RemoveMessageFilter(this.Parent);
					}
				}

				DocumentUtilitiesInterop.Instance.HandleInteropError(result);
			}
		}

		public override void NotifyDeviceConnected(IDevice device)
		{
			var name = GetTwainNameFromDevice(device);

			if (name.Trim() != string.Empty)
			{
				// The TWAIN name is only required to be non-blank. The match itself is a prefix
				// test, for example a product name "Scanner X 2.0" matches a device named "Scanner
				// X".
				if (this.Identity.ProductName.StartsWith(device.Name))
				{
					lock (m_deviceLock)
					{
						SetAvailability(true);
						this.RaiseOnConnectionChange(true);
					}
				}
			}
		}

		public override void NotifyDeviceRemoved(IDevice device)
		{
			var name = GetTwainNameFromDevice(device);

			if (name.Trim() != string.Empty)
			{
				if (this.Identity.ProductName.StartsWith(device.Name))
				{
					lock (m_deviceLock)
					{
						SetAvailability(false);
						this.RaiseOnConnectionChange(false);
					}
				}
			}
		}

		#endregion

		public override void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			// Zeroing the handle stops the finalizer from releasing it a second time after an
			// explicit Dispose.
			if (m_interopObj != IntPtr.Zero)
			{
				DocumentUtilitiesInterop.Instance.ncDisposeTwainCaptureSource(m_interopObj);

				m_interopObj = IntPtr.Zero;
			}

			if (disposing)
				GC.SuppressFinalize(this);
		}

		~TwainCaptureSource()
		{
			Dispose(false);
		}

		#region IEquatable<ITwainCaptureSource> Members

		public bool Equals(ITwainCaptureSource other)
		{
			// Two sources are equal when their TWAIN identities are equal, whatever their window
			// or load state.
			return this.Identity.Equals(other.Identity);
		}

		#endregion
	}
}
