/*
 * Wraps one native capture source handle and exposes it as a managed capture source. The
 * constructor creates the native object and hands it three delegates. Public operations such as
 * Acquire, Calibrate and Clean take the static device lock, record the current operation, then
 * start the native work. The native side later calls back into those delegates, which copy image
 * buffers into pages and raise completion events, and the completion events put the operation back
 * to None. Device identity and settings are fetched lazily from the handle and cached; device
 * notifications matched by vendor and product id drive availability, and Dispose or the finalizer
 * releases the handle.
 */
using System;
using System.Runtime.InteropServices;
using Jalralia.SDK.Common;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;
using DocumentUtilitiesInterop = Jalralia.SDK.DocumentUtilities.DocumentUtilitiesInterop;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// Subclasses choose the concrete source type by passing it to the protected constructor; all
    /// device work goes through the native handle held here.
    /// </summary>
    public abstract class JalraliaCaptureSource : CaptureSource<IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>, IJalraliaCaptureSource
    {
        // keep this object around so it won't get garbage collected while managed code has a reference to it
        DocumentUtilitiesInterop.ncJalraliaCaptureSourceOperationCallback m_operationCallback;
        DocumentUtilitiesInterop.ncCaptureSourceAcquireCallback m_acquireCallback;
        DocumentUtilitiesInterop.ncJalraliaCaptureSourceButtonCallback m_buttonCallback;

        /// <summary>
        /// Fixed at construction and never Unknown, because the constructor rejects that value
        /// before storing it.
        /// </summary>
        JalraliaCaptureSourceType m_jalraliaSourceType;

        /// <summary>
        /// Numbers pages within one acquire run. Acquire resets it to 0 and each page callback
        /// either increments it (feeder on) or forces it to 1, so a three-page feeder run yields 1,
        /// 2, 3 and a flatbed scan always yields 1.
        /// </summary>
        int m_pageNumber;

        /// <summary>
        /// The cache uses a separate flag rather than a null check, and the flag is only set
        /// together with the value under the device lock.
        /// </summary>
        bool m_deviceSet;
        IDevice m_device;
        /// <summary>
        /// Starts false, so Load throws until NotifyDeviceConnected has matched this device and set
        /// it to true; NotifyDeviceRemoved sets it back to false.
        /// </summary>
        bool m_available;
        bool m_loaded;

        bool m_settingsSet;
        IJalraliaCaptureSourceSettings m_settings;

        /// <summary>
        /// Zero means no native object exists. CreateInteropObject treats zero as "create one now",
        /// so any method that calls it after Dispose gets a fresh native object.
        /// </summary>
        IntPtr m_interopObj = IntPtr.Zero;

        /// <summary>
        /// Set before a native operation starts. It is reset to None when the start call returns an
        /// error, when the matching completion callback has raised its event, or when Unload runs.
        /// </summary>
        JalraliaCaptureSourceOperationType m_operation;

        /// <summary>
        /// Lock object controlling all access to the underlying device which is controlled
        /// by this JalraliaCaptureSource.
        /// </summary>
        static readonly object m_deviceLock = new object();

        /// <summary>
        /// Object creation fails here for an Unknown type. Because the native object is created
        /// immediately, an interop error reported by HandleInteropError surfaces from the
        /// constructor as well.
        /// </summary>
        protected JalraliaCaptureSource(JalraliaCaptureSourceType jalraliaSourceType)
        {
            if (JalraliaCaptureSourceType.Unknown == jalraliaSourceType)
                throw new ArgumentException("Cannot create an unknown Jalralia capture source.", "jalraliaSourceType");

            this.m_jalraliaSourceType = jalraliaSourceType;

            m_available = false;
            m_loaded = false;
            m_operation = JalraliaCaptureSourceOperationType.None;
            m_device = null;
            m_deviceSet = false;

            m_settings = null;
            m_settingsSet = false;

            m_pageNumber = 0;

            CreateInteropObject();
        }

        /// <summary>
        /// Returns at once when a handle already exists, so every public method can call it first
        /// without creating duplicates. The created handle arrives through the ref argument and is
        /// then passed to HandleInteropError.
        /// </summary>
        void CreateInteropObject()
        {
            if (m_interopObj != IntPtr.Zero)
                return;

            // The delegates go into fields before the native call, so the instances handed to
            // ncCreateJalraliaCaptureSource stay reachable for as long as this object does.
            m_operationCallback = __CaptureSourceOperationCallback;
            m_acquireCallback = __AcquireCallback;
            m_buttonCallback = __ButtonCallback;
            var ret = DocumentUtilitiesInterop.Instance.ncCreateJalraliaCaptureSource(
                m_jalraliaSourceType,
                m_operationCallback,
                m_acquireCallback,
                m_buttonCallback,
                ref m_interopObj);
            DocumentUtilitiesInterop.Instance.HandleInteropError(ret);
        }


        #region Acquire Callbacks

        /// <summary>
        /// Forwards a hardware button press to OnButtonPressed. No null check is needed because
        /// that event starts with a no-op handler.
        /// </summary>
        private void __ButtonCallback(JalraliaCaptureSourceButton button)
        {
            OnButtonPressed(this, new JalraliaCaptureSourceButtonEventArgs(this, button));
        }

        /// <summary>
        /// Copies each non-null native buffer into a managed array, so the page owns its bytes
        /// apart from the native memory. A null pointer leaves that side null; for example, a
        /// front-only scan gives a page with a null rear buffer.
        /// </summary>
        private void __AcquireCallback(IntPtr frontBuffer, int frontBufferSize,
                                       IntPtr rearBuffer, int rearBufferSize)
        {
            byte[] frontBufferCopy = null;
            if (IntPtr.Zero != frontBuffer)
            {
                // Memory pressure is added for each buffer actually copied, sized to that buffer.
                GC.AddMemoryPressure(frontBufferSize);
                frontBufferCopy = new byte[frontBufferSize];
                Marshal.Copy(frontBuffer, frontBufferCopy, 0, frontBufferSize);
            }

            byte[] rearBufferCopy = null;
            if (IntPtr.Zero != rearBuffer)
            {
                GC.AddMemoryPressure(rearBufferSize);
                rearBufferCopy = new byte[rearBufferSize];
                Marshal.Copy(rearBuffer, rearBufferCopy, 0, rearBufferSize);
            }

            // Reading Settings here builds and caches the settings if nothing has accessed them
            // yet. With the feeder supported and enabled, the counter keeps rising across pages of
            // one run; otherwise every page is page 1.
            if (Settings.Feeder.IsSupported && Settings.Feeder.CurrentValue)
                m_pageNumber++;
            else
                m_pageNumber = 1;

            // The page is raised before the pressure is removed and before the forced collection
            // below, so subscribers run while the added pressure is still counted.
            NotifyAcquirePageComplete(
                new JalraliaCapturePage(frontBufferCopy, rearBufferCopy, m_pageNumber));

            frontBufferCopy = null;
            rearBufferCopy = null;

            if (frontBufferSize > 0)
                GC.RemoveMemoryPressure(frontBufferSize);

            if (rearBufferSize > 0)
                GC.RemoveMemoryPressure(rearBufferSize);

            GC.Collect();
        }

        /// <summary>
        /// Maps the native result into three outcomes: Success gives Success, OperationCancelled
        /// gives Cancelled, and every other code gives Failure. The raw code and description are
        /// kept in the result object. The operation type then selects which completion event fires;
        /// a type not listed in the switch raises nothing and leaves m_operation unchanged.
        /// </summary>
        private void __CaptureSourceOperationCallback(
            JalraliaCaptureSourceOperationType type, JalraliaResultCode result,
            IntPtr resultDescription)
        {
            var description = DocumentUtilitiesInterop.Instance.GetString(resultDescription, false);
            var finalResult = CaptureSourceResult.Failure;

            switch (result)
            {
                case JalraliaResultCode.Success:
                    finalResult = CaptureSourceResult.Success;
                    break;
                case JalraliaResultCode.OperationCancelled:
                    finalResult = CaptureSourceResult.Cancelled;
                    break;
                case JalraliaResultCode.GeneralFailure:
                default:
                    finalResult = CaptureSourceResult.Failure;
                    break;
            }

            switch (type)
            {
                case JalraliaCaptureSourceOperationType.Acquire:
                    NotifyAcquireComplete(new JalraliaCaptureSourceResult(result, finalResult, description));
                    break;
                case JalraliaCaptureSourceOperationType.Calibrate:
                    NotifyCalibrateComplete(new JalraliaCaptureSourceResult(result, finalResult, description));
                    break;
                case JalraliaCaptureSourceOperationType.Clean:
                    NotifyCleanComplete(new JalraliaCaptureSourceResult(result, finalResult, description));
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Reads four string pointers from the native handle and converts each through GetString.
        /// The Device getter calls this only until the result is cached.
        /// </summary>
        private IDevice GetDeviceInfo()
        {
            CreateInteropObject();
            IntPtr vid = IntPtr.Zero;
            IntPtr pid = IntPtr.Zero;
            IntPtr name = IntPtr.Zero;
            IntPtr driverKey = IntPtr.Zero;

            var ret = DocumentUtilitiesInterop.Instance.ncGetCaptureSourceDeviceInfo(m_interopObj,
                                                                                  out vid,
                                                                                  out pid,
                                                                                  out name,
                                                                                  out driverKey);
            DocumentUtilitiesInterop.Instance.HandleInteropError(ret);

            IDevice device = new Device(
                DocumentUtilitiesInterop.Instance.GetString(vid, true),
                DocumentUtilitiesInterop.Instance.GetString(pid, true),
                DocumentUtilitiesInterop.Instance.GetString(name, true),
                DocumentUtilitiesInterop.Instance.GetString(driverKey, true));

            return device;
        }

        /// <summary>
        /// The settings object reads and writes through a factory bound to the current native
        /// handle, so it is tied to that handle.
        /// </summary>
        private IJalraliaCaptureSourceSettings GetCaptureSourceSettings()
        {
            CreateInteropObject();
            return new JalraliaCaptureSourceSettings(new JalraliaSettingsFactory(this.m_interopObj));
        }

        /// <summary>
        /// A null argument raises NullReferenceException rather than an argument exception. The
        /// value and its flag are written together under the lock.
        /// </summary>
        private void SetSettings(IJalraliaCaptureSourceSettings settings)
        {
            if (null == settings)
                throw new NullReferenceException("The capture source settings cannot be null.");

            lock (m_deviceLock)
            {
                m_settings = settings;
                m_settingsSet = true;
            }
        }

        private void SetDevice(IDevice device)
        {
            if (null == device)
                throw new NullReferenceException("The device cannot be null.");

            lock (m_deviceLock)
            {
                m_device = device;
                m_deviceSet = true;
            }
        }

        /// <summary>
        /// Plain field write with no lock of its own; Calibrate, Clean, Acquire and Unload call it
        /// while holding the device lock, but the completion notifications call it without the
        /// lock.
        /// </summary>
        private void SetOperation(JalraliaCaptureSourceOperationType operation)
        {
            this.m_operation = operation;
        }

        private void SetAvailability(bool available)
        {
            this.m_available = available;
        }

        private void SetLoaded(bool loaded)
        {
            this.m_loaded = loaded;
        }

        /// <summary>
        /// Asks the device on every call and caches nothing, so each HasPaper read is a native
        /// round trip under the lock.
        /// </summary>
        bool CheckPaper()
        {
            lock (m_deviceLock)
            {
                CreateInteropObject();
                bool paper = false;
                var ret = DocumentUtilitiesInterop.Instance.ncCheckJalraliaCaptureSourcePaper(m_interopObj, out paper);
                DocumentUtilitiesInterop.Instance.HandleInteropError(ret);
                return paper;
            }
        }

        /// <summary>
        /// Like CheckPaper, this queries the device each time IsCalibrated is read.
        /// </summary>
        bool CheckCalibration()
        {
            lock (m_deviceLock)
            {
                CreateInteropObject();
                bool calibrated = false;
                var ret = DocumentUtilitiesInterop.Instance.ncCheckJalraliaCaptureSourceCalibration(m_interopObj, out calibrated);
                DocumentUtilitiesInterop.Instance.HandleInteropError(ret);
                return calibrated;
            }
        }

        #region Event handling

        /// <summary>
        /// Each event starts with an empty handler, so raising it never needs a null check, and
        /// outside code cannot remove that initial handler.
        /// </summary>
        public event EventHandler<CaptureSourceOperationEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>>
            OnCalibrationComplete = new EventHandler<CaptureSourceOperationEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>>((__unused_sender, __unused_eventArgs) => { });

        public event EventHandler<CaptureSourceOperationEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>>
            OnCleanComplete = new EventHandler<CaptureSourceOperationEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>>((__unused_sender, __unused_eventArgs) => { });

        public event EventHandler<JalraliaCaptureSourceButtonEventArgs>
            OnButtonPressed = new EventHandler<JalraliaCaptureSourceButtonEventArgs>((__unused_sender, __unused_eventArgs) => { });

        /// <summary>
        /// The event is raised before the reset, so handlers still see CurrentOperation as Clean.
        /// The two other completion methods below follow the same order.
        /// </summary>
        void NotifyCleanComplete(IJalraliaCaptureSourceResult result)
        {
            OnCleanComplete(this, new CaptureSourceOperationEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>(this, result));
            this.SetOperation(JalraliaCaptureSourceOperationType.None);
        }

        void NotifyCalibrateComplete(IJalraliaCaptureSourceResult result)
        {
            OnCalibrationComplete(this, new CaptureSourceOperationEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>(this, result));
            SetOperation(JalraliaCaptureSourceOperationType.None);
        }

        void NotifyAcquireComplete(IJalraliaCaptureSourceResult result)
        {
            RaiseOnAcquireComplete(result);
            SetOperation(JalraliaCaptureSourceOperationType.None);
        }

        /// <summary>
        /// Page completion does not touch the operation, so CurrentOperation stays Acquire until
        /// the final acquire callback arrives.
        /// </summary>
        void NotifyAcquirePageComplete(IJalraliaCapturePage page)
        {
            RaiseOnAcquirePageComplete(page);
        }

        #endregion

        #region IJalraliaCaptureSource Members

        public JalraliaCaptureSourceType SourceType
        {
            get { return m_jalraliaSourceType; }
        }


        public JalraliaCaptureSourceOperationType CurrentOperation
        {
            get { return m_operation; }
        }


        public bool HasPaper
        {
            get { return CheckPaper(); }
        }


        public bool IsCalibrated
        {
            get { return CheckCalibration(); }
        }


        /// <summary>
        /// The operation is set before the native call. It is reset to None only when that call
        /// reports an error, and the reset happens before HandleInteropError. On success it stays
        /// Calibrate until the Calibrate completion callback fires.
        /// </summary>
        public void Calibrate()
        {
            lock (m_deviceLock)
            {
                SetOperation(JalraliaCaptureSourceOperationType.Calibrate);
                CreateInteropObject();

                var ret = DocumentUtilitiesInterop.Instance.ncCalibrateJalraliaCaptureSource(m_interopObj);
                if (ret != JalraliaInteropWrapper.JalraliaInteropError.None)
                    SetOperation(JalraliaCaptureSourceOperationType.None);

                DocumentUtilitiesInterop.Instance.HandleInteropError(ret);
            }
        }


        /// <summary>
        /// Follows the same pattern as Calibrate: on success the Clean state lasts until the Clean
        /// completion callback.
        /// </summary>
        public void Clean()
        {
            lock (m_deviceLock)
            {
                SetOperation(JalraliaCaptureSourceOperationType.Clean);
                CreateInteropObject();

                var ret = DocumentUtilitiesInterop.Instance.ncCleanJalraliaCaptureSource(m_interopObj);
                if (ret != JalraliaInteropWrapper.JalraliaInteropError.None)
                    SetOperation(JalraliaCaptureSourceOperationType.None);

                DocumentUtilitiesInterop.Instance.HandleInteropError(ret);
            }
        }

        #endregion

        #region ICaptureSource Members

        /// <summary>
        /// Reading the name triggers the native device query on first use.
        /// </summary>
        public override string Name
        {
            get { return Device.Name; }
        }


        /// <summary>
        /// Settings are built on first access and reused afterwards; they are also sent to the
        /// device at the start of each Acquire.
        /// </summary>
        public override IJalraliaCaptureSourceSettings Settings
        {
            get
            {
                if(!m_settingsSet)
                    SetSettings(GetCaptureSourceSettings());

                return m_settings;
            }
        }


        public IDevice Device
        {
            get
            {
                if (!m_deviceSet)
                    SetDevice(GetDeviceInfo());

                return m_device;
            }
        }


        public override bool IsAvailable
        {
            get { return m_available; }
        }


        public override bool IsLoaded
        {
            get { return m_loaded; }
        }


        /// <summary>
        /// Does nothing when already loaded. It throws unless a matching device connection has made
        /// the source available, then loads the driver under the lock.
        /// </summary>
        public override void Load()
        {
            if (IsLoaded)
                return;

            if (!IsAvailable)
                throw new System.InvalidOperationException("Unable to load the capture source driver.  Make sure the device is available.");

            lock (m_deviceLock)
            {
                CreateInteropObject();

                var ret = DocumentUtilitiesInterop.Instance.ncLoadCaptureSource(m_interopObj);
                DocumentUtilitiesInterop.Instance.HandleInteropError(ret);
                SetAvailability(true);
                SetLoaded(true);
            }
        }


        /// <summary>
        /// Returns quietly when the source is not available or not loaded. Cancel runs before this
        /// method's own lock block, then the driver is unloaded and the operation is set to None
        /// without raising any completion event.
        /// </summary>
        public override void Unload()
        {
            if (!IsAvailable || !IsLoaded)
                return;

            Cancel();

            lock (m_deviceLock)
            {
                CreateInteropObject();

                var ret = DocumentUtilitiesInterop.Instance.ncUnloadCaptureSource(m_interopObj);
                DocumentUtilitiesInterop.Instance.HandleInteropError(ret);
                SetLoaded(false);

                SetOperation(JalraliaCaptureSourceOperationType.None);
            }
        }


        /// <summary>
        /// The return code of ncCancelCaptureSourceOperation is not passed to HandleInteropError,
        /// so a failed cancel raises no exception here.
        /// </summary>
        public override void Cancel()
        {
            lock (m_deviceLock)
            {
                CreateInteropObject();
                DocumentUtilitiesInterop.Instance.ncCancelCaptureSourceOperation(m_interopObj, true);
            }
        }


        /// <summary>
        /// Pushes a snapshot of the current Settings to the device, resets the page counter, and
        /// then starts the acquisition. An error at either native step resets the operation to None
        /// before HandleInteropError. Pages then arrive through __AcquireCallback, and the run ends
        /// with the Acquire operation callback.
        /// </summary>
        public override void Acquire()
        {
            lock (m_deviceLock)
            {
                SetOperation(JalraliaCaptureSourceOperationType.Acquire);
                CreateInteropObject();

                var settings = new InteropCaptureSourceSettings(Settings);
                var ret = DocumentUtilitiesInterop.Instance.ncSetCaptureSourceSettings(m_interopObj, settings);
                if (ret != JalraliaInteropWrapper.JalraliaInteropError.None)
                    SetOperation(JalraliaCaptureSourceOperationType.None);

                DocumentUtilitiesInterop.Instance.HandleInteropError(ret);

                // Resets the counter so the first feeder page callback of this run numbers from 1.
                m_pageNumber = 0;
                ret = DocumentUtilitiesInterop.Instance.ncAcquireCaptureSource(m_interopObj);
                if (ret != JalraliaInteropWrapper.JalraliaInteropError.None)
                    SetOperation(JalraliaCaptureSourceOperationType.None);

                DocumentUtilitiesInterop.Instance.HandleInteropError(ret);
            }
        }

        #endregion

        #region IDeviceReceiver Members

        /// <summary>
        /// Reading this.Device may query the native handle first. Notifications whose vendor and
        /// product ids differ from this device's are ignored.
        /// </summary>
        public override void NotifyDeviceConnected(IDevice device) 
        {
            if (0 == this.Device.VendorId.CompareTo(device.VendorId)
                && 0 == this.Device.ProductId.CompareTo(device.ProductId))
            {
                lock (m_deviceLock)
                {
                    SetAvailability(true);
                    RaiseOnConnectionChange(true);
                }
            }
        }


        /// <summary>
        /// Unload must run before availability is cleared, because Unload returns early when the
        /// source is not available and would then skip the native unload and the cancel.
        /// </summary>
        public override void NotifyDeviceRemoved(IDevice device) 
        {
            if (0 == this.Device.VendorId.CompareTo(device.VendorId)
                && 0 == this.Device.ProductId.CompareTo(device.ProductId))
            {
                Unload();

                lock (m_deviceLock)
                {
                    SetAvailability(false);
                    RaiseOnConnectionChange(false);
                }
            }
        }


        /// <summary>
        /// Acts only when the source is available and loaded. It uses the existing handle without
        /// calling CreateInteropObject.
        /// </summary>
        public override void NotifySystemSuspend()
        {
            if (IsAvailable && IsLoaded)
            {
                lock (m_deviceLock)
                {
                    var ret = DocumentUtilitiesInterop.Instance.ncSuspendCaptureSource(m_interopObj);
                    DocumentUtilitiesInterop.Instance.HandleInteropError(ret);
                }
            }
        }


        public override void NotifySystemResume()
        {
            if (IsAvailable && IsLoaded)
            {
                lock (m_deviceLock)
                {
                    var ret = DocumentUtilitiesInterop.Instance.ncResumeCaptureSource(m_interopObj);
                    DocumentUtilitiesInterop.Instance.HandleInteropError(ret);
                }
            }
        }

        #endregion

        #region IDisposable Members

        public override void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the native object once and zeroes the handle, so a second Dispose or the
        /// finalizer skips the release. SuppressFinalize is called only on the explicit Dispose
        /// path.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (m_interopObj != IntPtr.Zero)
            {
                DocumentUtilitiesInterop.Instance.ncDisposeJalraliaCaptureSource(m_interopObj);
                m_interopObj = IntPtr.Zero;
            }

            if (disposing)
                GC.SuppressFinalize(this);
        }

        ~JalraliaCaptureSource()
        {
            Dispose(false);
        }

        #endregion

        #region Object Overridden Members

        /// <summary>
        /// Uses the cached device name, which may trigger the native device query on first use.
        /// </summary>
        public override string ToString()
        {
            return this.Device.Name;
        }

        /// <summary>
        /// Two sources count as equal when their Device objects are equal by Device.Equals,
        /// whatever their source type.
        /// </summary>
        public bool Equals(IJalraliaCaptureSource other)
        {
            return this.Device.Equals(other.Device);
        }

        #endregion
    }
}
