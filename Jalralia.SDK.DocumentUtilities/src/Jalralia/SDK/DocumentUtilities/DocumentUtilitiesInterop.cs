/*
 * Binds the exported C functions of the native document-utilities library to typed managed
 * delegates and hands them out through one shared instance. Instance creates the object once under
 * a lock and then calls Load with the library file name. SetupDelegates resolves each export by
 * name through GetFunction into a private field, and each read-only property returns that field.
 * The delegate types fix the marshaling contract: handles travel as JalraliaInteropObj, an alias
 * for IntPtr, input images go in as byte arrays with a separate length, paths go in as ANSI
 * strings, and produced images come back as a native pointer plus a byte count. Most calls take a
 * native object handle as their first argument, obtained from a create export of the same family.
 */
using System;
using System.Runtime.InteropServices;

using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain;
using JalraliaInteropObj = System.IntPtr;
using Jalralia.SDK.Common;
using Jalralia.SDK.Imaging;
using System.Windows.Forms;
using Jalralia.SDK.DocumentUtilities.Formats;


namespace Jalralia.SDK.DocumentUtilities
{
    /// <summary>
    /// Subclasses JalraliaInteropWrapper, which supplies Load and GetFunction, and overrides
    /// SetupDelegates to bind this library's exports into the fields declared at the end of the
    /// class.
    /// </summary>
    internal class DocumentUtilitiesInterop : JalraliaInteropWrapper
    {
             
        /// <summary>
        /// Library file name handed to Load on every read of Instance; every export string used in
        /// SetupDelegates must exist in this library under exactly that spelling, whatever the
        /// matching property is called.
        /// </summary>
        private const String FrameworkImagingDll = "Jalralia.DocumentUtilities.C.dll";
        /// <summary>
        /// Single shared instance, created lazily by Instance; volatile makes the write of the new
        /// reference visible to other threads, although every read in this class already happens
        /// inside the lock.
        /// </summary>
        private static volatile DocumentUtilitiesInterop m_instance = null;
        /// <summary>
        /// Private lock object guarding both the creation and the Load call; because it is private,
        /// no outside code can take the same lock and deadlock against Instance.
        /// </summary>
        private static object m_syncRoot = new Object();

        #region Public Properties

        /// <summary>
        /// Instance of the wrapper.  DLL is loaded and function delegate pointers are set.
        /// </summary>
        public static DocumentUtilitiesInterop Instance
        {
            get
            {
                // The whole getter runs under the lock, so two threads reading Instance for the
                // first time cannot create two objects, and their Load calls never overlap; the
                // price is that every read, not only the first, takes the lock.
                lock (m_syncRoot)
                {
                    // Lazy creation: for example, when two threads race, the first one in builds
                    // the object and the second finds it non-null and skips straight to Load.
                    if (m_instance == null)
                    {
                        m_instance = new DocumentUtilitiesInterop();
                    }

                    // Load runs on every read of Instance, not only after construction, so whether
                    // later reads reload the library or return early is decided by the base class;
                    // keeping it inside the lock keeps it from racing with another reader's Load.
                    m_instance.Load(FrameworkImagingDll);

                    // The reference is returned only after this thread's Load call has returned,
                    // so callers never receive an instance whose Load is still in progress on
                    // their own thread.
                    return m_instance;
                }
            }
        }

        #region Delegate Properties

        /// <summary>
        /// This and every property below only returns the field assigned in SetupDelegates; before
        /// that method has run every one of them returns null, since delegate fields start as null.
        /// </summary>
        public ncCreateDeviceManagerDelegate ncCreateDeviceManager
        {
            get
            {
                return m_createDeviceManager;
            }
        }

        public ncDisposeDeviceManagerDelegate ncDisposeDeviceManager
        {
            get
            {
                return m_disposeDeviceManager;
            }
        }

        /// <summary>
        /// Adds a device class Guid to the device manager created by ncCreateDeviceManager; the
        /// handle passed must be the one that call returned.
        /// </summary>
        public ncAddDeviceClassFilterDelegate ncAddDeviceClassFilter
        {
            get
            {
                return m_addDeviceClassFilter;
            }
        }

        public ncRemoveDeviceClassFilterDelegate ncRemoveDeviceClassFilter
        {
            get
            {
                return m_removeDeviceClassFilter;
            }
        }

        public ncCreateJalraliaCaptureSourceDelegate ncCreateJalraliaCaptureSource
        {
            get
            {
                return m_createJalraliaCaptureSource;
            }
        }

        public ncDisposeJalraliaCaptureSourceDelegate ncDisposeJalraliaCaptureSource
        {
            get
            {
                return m_disposeJalraliaCaptureSource;
            }
        }

        /// <summary>
        /// Reports the identity of a capture source as four raw pointers; the caller must read them
        /// itself, because the delegate does no string marshaling on them.
        /// </summary>
        public ncGetCaptureSourceDeviceInfoDelegate ncGetCaptureSourceDeviceInfo
        {
            get
            {
                return m_getCaptureSourceDeviceInfo;
            }
        }

        public ncLoadCaptureSourceDelegate ncLoadCaptureSource
        {
            get
            {
                return m_loadCaptureSource;
            }
        }

        public ncUnloadCaptureSourceDelegate ncUnloadCaptureSource
        {
            get
            {
                return m_unloadCaptureSource;
            }
        }

        /// <summary>
        /// Returns void, so a cancel request reports no error code back to the caller; userCancel
        /// is passed straight through as a Boolean.
        /// </summary>
        public ncCancelCaptureSourceOperationDelegate ncCancelCaptureSourceOperation
        {
            get
            {
                return m_cancelCaptureSource;
            }
        }

        public ncAcquireCaptureSourceDelegate ncAcquireCaptureSource
        {
            get
            {
                return m_acquireCaptureSource;
            }
        }

        public ncGetCaptureSourceSettingsDelegate ncGetCaptureSourceSettings
        {
            get
            {
                return m_getCaptureSourceSettings;
            }
        }

        public ncSetCaptureSourceSettingsDelegate ncSetCaptureSourceSettings
        {
            get
            {
                return m_setCaptureSourceSettings;
            }
        }

        public ncResumeCaptureSourceDelegate ncResumeCaptureSource
        {
            get
            {
                return m_resumeCaptureSource;
            }
        }

        public ncSuspendCaptureSourceDelegate ncSuspendCaptureSource
        {
            get
            {
                return m_suspendCaptureSource;
            }
        }

        public ncCalibrateJalraliaCaptureSourceDelegate ncCalibrateJalraliaCaptureSource
        {
            get
            {
                return m_calibrateJalraliaCaptureSource;
            }
        }

        public ncCleanJalraliaCaptureSourceDelegate ncCleanJalraliaCaptureSource
        {
            get
            {
                return m_cleanJalraliaCaptureSource;
            }
        }

        public ncCheckJalraliaCaptureSourceCalibrationDelegate ncCheckJalraliaCaptureSourceCalibration
        {
            get
            {
                return m_checkJalraliaCalibration;
            }
        }

        public ncCheckJalraliaCaptureSourcePaperDelegate ncCheckJalraliaCaptureSourcePaper
        {
            get
            {
                return m_checkJalraliaPaper;
            }
        }

        /// <summary>
        /// The property name says Provider, but SetupDelegates binds it to the export
        /// ncCreateTwainCaptureProvider; searching the native library by this property name will
        /// not find it.
        /// </summary>
        public ncCreateTwainProviderDelegate ncCreateTwainProvider
        {
            get
            {
                return m_createTwainProvider;
            }
        }

        public ncDisposeTwainProviderDelegate ncDisposeTwainProvider
        {
            get
            {
                return m_disposeTwainProvider;
            }
        }

        public ncGetTwainSourceListDelegate ncGetTwainSourceList
        {
            get
            {
                return m_getTwainSourceList;
            }
        }

        public ncGetTwainNameFromHardwareDelegate ncGetTwainNameFromHardware
        {
            get
            {
                return m_getTwainName;
            }
        }

        public ncCreateTwainCaptureSourceDelegate ncCreateTwainCaptureSource
        {
            get
            {
                return m_createTwainSource;
            }
        }

        public ncDisposeTwainCaptureSourceDelegate ncDisposeTwainCaptureSource
        {
            get
            {
                return m_disposeTwainSource;
            }
        }

        public ncProcessTwainMessageDelegate ncProcessTwainMessage
        {
            get
            {
                return m_processTwainMessage;
            }
        }

        /// <summary>
        /// Resolved from the same export names as ncGetCaptureSourceSettings, only typed with the
        /// TWAIN settings struct, so the struct handed in decides the layout the native side
        /// receives.
        /// </summary>
        public ncGetTwainCaptureSourceSettingsDelegate ncGetTwainCaptureSourceSettings
        {
            get
            {
                return m_getTwainSourceSettings;
            }
        }

        public ncSetTwainCaptureSourceSettingsDelegate ncSetTwainCaptureSourceSettings
        {
            get
            {
                return m_setTwainSourceSettings;
            }

        }

        /// <summary>
        /// Crop operations: auto, manual rectangle, and a variant driven by two hysteresis
        /// thresholds; all three return the cropped image as a native pointer plus length.
        /// </summary>
        public ncCropImageAutoDelegate ncCropImageAuto
        {
            get
            {
                return _ncCropImageAuto;
            }
        }
        public ncCropImageManualDelegate ncCropImageManual
        {
            get
            {
                return _ncCropImageManual;
            }
        }
        public ncCropImageMobileDelegate ncCropImageMobile
        {
            get
            {
                return _ncCropImageMobile;
            }
        }
        /// <summary>
        /// Reads an image file into native memory and returns a pointer and its length, the same
        /// pair the buffer-based operations below produce as output.
        /// </summary>
        public ncLoadImageBufferFromFileDelegate ncLoadImageBufferFromFile
        {
            get
            {
                return _ncLoadImageBufferFromFile;
            }
        }

        public ncSaveImageBufferToFileDelegate ncSaveImageBufferToFile
        {
            get
            {
                return _ncSaveImageBufferToFile;
            }
        }

        /// <summary>
        /// Three rotation entry points: a fixed ImageRotation value, a free angle as a double, and
        /// an ImageRotation combined with an integer slope.
        /// </summary>
        public ncRotateDelegate ncRotate
        {
            get
            {
                return _ncRotate;
            }
        }

        public ncRotateAngleDelegate ncRotateAngle
        {
            get
            {
                return _ncRotateAngle;
            }
        }

        /// <summary>
        /// Backed by m_rotateSlope, the only image-operation field using the m_ prefix instead of
        /// the underscore style of its neighbours.
        /// </summary>
        public ncRotateSlopeDelegate ncRotateSlope
        {
            get
            {
                return m_rotateSlope;
            }
        }

        public ncZoomDelegate ncZoom
        {
            get
            {
                return _ncZoom;
            }
        }

        public ncResizeAspectRatioFixedDelegate ncResizeAspectRatioFixed
        {
            get
            {
                return _ncResizeAspectRatioFixed;
            }
        }

        public ncAdaptiveBinarizeDelegate ncAdaptiveBinarize
        {
            get
            {
                return _ncAdaptiveBinarize;
            }
        }

        public ncManualBinarizeDelegate ncManualBinarize
        {
            get
            {
                return _ncManualBinarize;
            }
        }

        public ncEnhanceBackgroundDelegate ncEnhanceBackground
        {
            get
            {
                return _ncEnhanceBackground;
            }
        }

        public ncConvertImageBufferFormatDelegate ncConvertImageBufferFormat
        {
            get
            {
                return _ncConvertImageBufferFormat;
            }
        }

        /// <summary>
        /// Checks a file on disk rather than a buffer, and returns both a validity flag and the
        /// detected format.
        /// </summary>
        public ncValidateImageFormatDelegate ncValidateImageFormat
        {
            get
            {
                return _ncValidateImageFormat;
            }
        }

        public ncGetImageFormatFromBufferDelegate ncGetImageFormatFromBuffer
        {
            get
            {
                return _ncGetImageFormatFromBuffer;
            }
        }

        /// <summary>
        /// Two forms of the same query: this one takes a file path, ncDetectCompressionFactorBuffer
        /// takes an in-memory byte array with its length.
        /// </summary>
        public ncDetectCompressionFactorDelegate ncDetectCompressionFactor
        {
            get
            {
                return _ncDetectCompressionFactor;
            }
        }
        public ncDetectCompressionFactorBufferDelegate ncDetectCompressionFactorBuffer
        {
            get
            {
                return _ncDetectCompressionFactorBuffer;
            }
        }
        public ncGetImageInformationDelegate ncGetImageInformation
        {
            get
            {
                return _ncGetImageInformation;
            }
        }

        public ncCompressImageDelegate ncCompressImage
        {
            get
            {
                return _ncCompressImage;
            }
        }

        public ncDetectBlankPageDelegate ncDetectBlankPage
        {
            get
            {
                return _ncDetectBlankPage;
            }
        }

        public ncAutoDetectDocumentTypeDelegate ncAutoDetectDocumentType
        {
            get
            {
                return _ncAutoDetectDocumentType;
            }
        }

        /// <summary>
        /// Creates the native object whose handle the image operations above accept as their first
        /// parameter pObject; it takes no arguments.
        /// </summary>
        public ncCreateNCImageFacadeObjDelegate ncCreateNCImageFacadeObj
        {
            get
            {
                return _ncCreateNCImageFacadeObj;
            }
        }

        public ncDisposeNCImageFacadeObjDelegate ncDisposeNCImageFacadeObj
        {
            get
            {
                return _ncDisposeNCImageFacadeObj;
            }
        }
        /// <summary>
        /// Bound to the export ncCreateNCDocFormatsObj; the document-format properties below mostly
        /// use export names that differ from their property names, such as ncGetPages for
        /// ncDocFormatGetNumberOfPages.
        /// </summary>
        public ncDocFormatCreateDelegate ncDocFormatCreate
        {
            get
            {
                return _ncDocFormatCreate;
            }
        }
        public ncDocFormatDisposeDelegate ncDocFormatDispose
        {
            get
            {
                return _ncDocFormatDispose;
            }
        }

        public ncDocFormatCreateMultiPageTiffDelegate ncDocFormatCreateMultiPageTiff
        {
            get
            {
                return _ncDocFormatCreateMultiPageTiff;
            }
        }

        public ncDocFormatCreatePDFDelegate ncDocFormatCreatePDF
        {
            get
            {
                return _ncDocFormatCreatePDF;
            }
        }
        public ncDocFormatGetNumberOfPagesDelegate ncDocFormatGetNumberOfPages
        {
            get
            {
                return _ncDocFormatGetNumberOfPages;
            }
        }

        public ncDocFormatLoadPageDelegate ncDocFormatLoadPage
        {
            get
            {
                return _ncDocFormatLoadPage;
            }
        }
        /// <summary>
        /// The delegate type is ncDocFormatInsertDelegate while the property and field carry the
        /// word Page; the bound export is ncInsertPage.
        /// </summary>
        public ncDocFormatInsertDelegate ncDocFormatInsertPage
        {
            get
            {
                return _ncDocFormatInsertPage;
            }
        }

        public ncDocFormatDeleteDelegate ncDocFormatDeletePage
        {
            get
            {
                return _ncDocFormatDeletePage;
            }
        }

        /// <summary>
        /// Unpacks a document into a directory and returns a native list of file entries plus a
        /// count; the layout of each entry is not described by the delegate.
        /// </summary>
        public ncDocFormatExtractDelegate ncDocFormatExtract
        {
            get
            {
                return _ncDocFormatExtract;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Keeps whatever setup the base class performs by calling it first, then resolves each of
        /// this library's exports by its exact string name into the matching field; running it
        /// again simply overwrites every field with a fresh lookup.
        /// </summary>
        protected override void SetupDelegates()
        {
            base.SetupDelegates();

            #region device manager
            // Device manager exports; here the export strings match the property names one for
            // one.
            m_createDeviceManager = GetFunction<ncCreateDeviceManagerDelegate>("ncCreateDeviceManager");
            m_disposeDeviceManager = GetFunction<ncDisposeDeviceManagerDelegate>("ncDisposeDeviceManager");
            m_addDeviceClassFilter = GetFunction<ncAddDeviceClassFilterDelegate>("ncAddDeviceClassFilter");
            m_removeDeviceClassFilter = GetFunction<ncRemoveDeviceClassFilterDelegate>("ncRemoveDeviceClassFilter");
            #endregion

            #region Jalralia Capture Source
            // Exports specific to the Jalralia capture source type, followed by generic capture
            // source calls that take a captureSource handle.
            m_createJalraliaCaptureSource = GetFunction<ncCreateJalraliaCaptureSourceDelegate>("ncCreateJalraliaCaptureSource");
            m_disposeJalraliaCaptureSource = GetFunction<ncDisposeJalraliaCaptureSourceDelegate>("ncDisposeJalraliaCaptureSource");
            m_calibrateJalraliaCaptureSource = GetFunction<ncCalibrateJalraliaCaptureSourceDelegate>("ncCalibrateJalraliaCaptureSource");
            m_cleanJalraliaCaptureSource = GetFunction<ncCleanJalraliaCaptureSourceDelegate>("ncCleanJalraliaCaptureSource");
            m_checkJalraliaCalibration = GetFunction<ncCheckJalraliaCaptureSourceCalibrationDelegate>("ncCheckJalraliaCaptureSourceCalibration");
            m_checkJalraliaPaper = GetFunction<ncCheckJalraliaCaptureSourcePaperDelegate>("ncCheckJalraliaCaptureSourcePaper");
            // Generic capture source functions: load, unload, acquire, settings, suspend and
            // resume all operate on a captureSource handle rather than a provider.
            m_getCaptureSourceDeviceInfo = GetFunction<ncGetCaptureSourceDeviceInfoDelegate>("ncGetCaptureSourceDeviceInfo");
            m_loadCaptureSource = GetFunction<ncLoadCaptureSourceDelegate>("ncLoadCaptureSource");
            m_unloadCaptureSource = GetFunction<ncUnloadCaptureSourceDelegate>("ncUnloadCaptureSource");
            m_cancelCaptureSource = GetFunction<ncCancelCaptureSourceOperationDelegate>("ncCancelCaptureSourceOperation");
            m_acquireCaptureSource = GetFunction<ncAcquireCaptureSourceDelegate>("ncAcquireCaptureSource");
            m_getCaptureSourceSettings = GetFunction<ncGetCaptureSourceSettingsDelegate>("ncGetCaptureSourceSettings");
            m_setCaptureSourceSettings = GetFunction<ncSetCaptureSourceSettingsDelegate>("ncSetCaptureSourceSettings");
            m_suspendCaptureSource = GetFunction<ncSuspendCaptureSourceDelegate>("ncSuspendCaptureSource");
            m_resumeCaptureSource = GetFunction<ncResumeCaptureSourceDelegate>("ncResumeCaptureSource");
            #endregion

            #region Twain Capture Source

            // Export names here end in CaptureProvider even though the fields and properties say
            // Provider; the string is what must match the DLL.
            m_createTwainProvider = GetFunction<ncCreateTwainProviderDelegate>("ncCreateTwainCaptureProvider");
            m_disposeTwainProvider = GetFunction<ncDisposeTwainProviderDelegate>("ncDisposeTwainCaptureProvider");
            m_getTwainSourceList = GetFunction<ncGetTwainSourceListDelegate>("ncGetTwainSourceList");
            m_getTwainName = GetFunction<ncGetTwainNameFromHardwareDelegate>("ncGetTwainNameFromHardware");
            m_createTwainSource = GetFunction<ncCreateTwainCaptureSourceDelegate>("ncCreateTwainCaptureSource");
            m_disposeTwainSource = GetFunction<ncDisposeTwainCaptureSourceDelegate>("ncDisposeTwainCaptureSource");
            m_processTwainMessage = GetFunction<ncProcessTwainMessageDelegate>("ncProcessTwainMessage");
            // These two lines reuse the export names bound into m_getCaptureSourceSettings and
            // m_setCaptureSourceSettings, so renaming either export in the native library changes
            // both the generic and the TWAIN bindings at once.
            m_getTwainSourceSettings = GetFunction<ncGetTwainCaptureSourceSettingsDelegate>("ncGetCaptureSourceSettings");
            m_setTwainSourceSettings = GetFunction<ncSetTwainCaptureSourceSettingsDelegate>("ncSetCaptureSourceSettings");
            #endregion

            #region ImageOperations
            // Image operation exports; apart from m_rotateSlope, these fields follow the
            // underscore naming style and their strings match the property names.
            _ncCropImageAuto = GetFunction<ncCropImageAutoDelegate>("ncCropImageAuto");
            _ncCropImageManual = GetFunction<ncCropImageManualDelegate>("ncCropImageManual");
            _ncCropImageMobile = GetFunction<ncCropImageMobileDelegate>("ncCropImageMobile");
            _ncLoadImageBufferFromFile = GetFunction<ncLoadImageBufferFromFileDelegate>("ncLoadImageBufferFromFile");
            _ncSaveImageBufferToFile = GetFunction<ncSaveImageBufferToFileDelegate>("ncSaveImageBufferToFile");
            _ncRotate = GetFunction<ncRotateDelegate>("ncRotate");
            _ncRotateAngle = GetFunction<ncRotateAngleDelegate>("ncRotateAngle");
            m_rotateSlope = GetFunction<ncRotateSlopeDelegate>("ncRotateSlope");
            _ncZoom = GetFunction<ncZoomDelegate>("ncZoom");
            _ncResizeAspectRatioFixed = GetFunction<ncResizeAspectRatioFixedDelegate>("ncResizeAspectRatioFixed");
            _ncAdaptiveBinarize = GetFunction<ncAdaptiveBinarizeDelegate>("ncAdaptiveBinarize");
            _ncManualBinarize = GetFunction<ncManualBinarizeDelegate>("ncManualBinarize");
            _ncEnhanceBackground = GetFunction<ncEnhanceBackgroundDelegate>("ncEnhanceBackground");
            _ncConvertImageBufferFormat = GetFunction<ncConvertImageBufferFormatDelegate>("ncConvertImageBufferFormat");
            _ncValidateImageFormat = GetFunction<ncValidateImageFormatDelegate>("ncValidateImageFormat");
            _ncGetImageFormatFromBuffer = GetFunction<ncGetImageFormatFromBufferDelegate>("ncGetImageFormatFromBuffer");
            _ncGetImageInformation = GetFunction<ncGetImageInformationDelegate>("ncGetImageInformation");
            _ncDetectCompressionFactor = GetFunction<ncDetectCompressionFactorDelegate>("ncDetectCompressionFactor");
            _ncDetectCompressionFactorBuffer = GetFunction<ncDetectCompressionFactorBufferDelegate>("ncDetectCompressionFactorBuffer");
            _ncCompressImage = GetFunction<ncCompressImageDelegate>("ncCompressImage");
            _ncDetectBlankPage = GetFunction<ncDetectBlankPageDelegate>("ncDetectBlankPage");
            _ncAutoDetectDocumentType = GetFunction<ncAutoDetectDocumentTypeDelegate>("ncAutoDetectDocumentType");
            _ncCreateNCImageFacadeObj = GetFunction<ncCreateNCImageFacadeObjDelegate>("ncCreateNCImageFacadeObj");
            _ncDisposeNCImageFacadeObj = GetFunction<ncDisposeNCImageFacadeObjDelegate>("ncDisposeNCImageFacadeObj");
            #endregion

            #region DocumentFormats

           // Document format exports use short native names: the create and dispose calls bind to
           // ncCreateNCDocFormatsObj and ncDisposeNCDocFormatsObj, and page operations bind to
           // ncGetPages, ncLoadPage, ncInsertPage, ncDeletePage and ncExtract.
           _ncDocFormatCreate = GetFunction<ncDocFormatCreateDelegate>("ncCreateNCDocFormatsObj");
           _ncDocFormatDispose = GetFunction<ncDocFormatDisposeDelegate>("ncDisposeNCDocFormatsObj");
           _ncDocFormatCreateMultiPageTiff = GetFunction<ncDocFormatCreateMultiPageTiffDelegate>("ncCreateMultiPageTiff");
           _ncDocFormatCreatePDF = GetFunction<ncDocFormatCreatePDFDelegate>("ncCreatePDF");
           _ncDocFormatGetNumberOfPages = GetFunction<ncDocFormatGetNumberOfPagesDelegate>("ncGetPages");
           _ncDocFormatLoadPage = GetFunction<ncDocFormatLoadPageDelegate>("ncLoadPage");
           _ncDocFormatInsertPage = GetFunction<ncDocFormatInsertDelegate>("ncInsertPage");
           _ncDocFormatDeletePage = GetFunction<ncDocFormatDeleteDelegate>("ncDeletePage");
           _ncDocFormatExtract = GetFunction<ncDocFormatExtractDelegate>("ncExtract");
           #endregion

        }

        #region Delegates

        #region Device Manager Delegates

        /// <summary>
        /// Every delegate in this class uses Cdecl, so the caller cleans the stack and each native
        /// export must use that convention. This callback is handed to native code, so the managed
        /// delegate instance must stay referenced for as long as native code may call it, or the
        /// garbage collector can reclaim it; vid, pid, name and driverKey arrive as raw pointers.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ncDeviceManagerCallback(NCDeviceEvent eventType, JalraliaInteropObj vid, JalraliaInteropObj pid, JalraliaInteropObj name, JalraliaInteropObj driverKey);

        /// <summary>
        /// Returns the new device manager handle directly rather than an error code, and registers
        /// the event callback at creation time.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropObj ncCreateDeviceManagerDelegate(ncDeviceManagerCallback eventCallback);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ncDisposeDeviceManagerDelegate(JalraliaInteropObj deviceManager);

        /// <summary>
        /// The device class Guid is passed by value as its 16-byte struct; the return value reports
        /// success or failure through JalraliaInteropError.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncAddDeviceClassFilterDelegate(JalraliaInteropObj deviceManager, Guid deviceClass);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncRemoveDeviceClassFilterDelegate(JalraliaInteropObj deviceManager, Guid deviceClass);

        #endregion

        #region Jalralia Capture Source Delegates

        /// <summary>
        /// Registers three callbacks at creation and writes the new source handle through the ref
        /// parameter; because it is ref, the caller's current value is also passed in, so the
        /// variable must be initialized before the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncCreateJalraliaCaptureSourceDelegate(JalraliaCaptureSourceType captureSourceType, ncJalraliaCaptureSourceOperationCallback operationCallback,
                                                                            ncCaptureSourceAcquireCallback pageCallback, ncJalraliaCaptureSourceButtonCallback buttonCallback, ref JalraliaInteropObj jalraliaSource);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ncDisposeJalraliaCaptureSourceDelegate(JalraliaInteropObj jalraliaCaptureSource);

        /// <summary>
        /// Reports completion of a source operation with its type, result code and a raw pointer
        /// for the description text.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ncJalraliaCaptureSourceOperationCallback(JalraliaCaptureSourceOperationType type, JalraliaResultCode result, JalraliaInteropObj resultDescription);

        /// <summary>
        /// Delivers a hardware button event from the Jalralia source to managed code; like the
        /// other callbacks, its delegate instance must stay referenced while registered.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ncJalraliaCaptureSourceButtonCallback(JalraliaCaptureSourceButton button);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncCalibrateJalraliaCaptureSourceDelegate(JalraliaInteropObj jalraliaCaptureSource);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncCleanJalraliaCaptureSourceDelegate(JalraliaInteropObj jalraliaCaptureSource);

        /// <summary>
        /// The out bool here has no MarshalAs, so it uses the default four-byte Win32 BOOL
        /// marshaling, unlike ncValidateImageFormat and ncDetectBlankPage, which mark their Boolean
        /// outputs as one byte with U1.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncCheckJalraliaCaptureSourceCalibrationDelegate(JalraliaInteropObj jalraliaCaptureSource, out bool isCalibrated);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncCheckJalraliaCaptureSourcePaperDelegate(JalraliaInteropObj jalraliaCaptureSource, out bool hasPaper);

        #endregion

        #region Generic Capture Source Delegates

        /// <summary>
        /// Four out pointers are written by the native side; none is converted to a string by the
        /// marshaller, so the caller decides how to read each one.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncGetCaptureSourceDeviceInfoDelegate(JalraliaInteropObj captureSource, out JalraliaInteropObj vid, out JalraliaInteropObj pid,
                                                                              out JalraliaInteropObj name, out JalraliaInteropObj driverKey);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncLoadCaptureSourceDelegate(JalraliaInteropObj captureSource);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncUnloadCaptureSourceDelegate(JalraliaInteropObj captureSource);

        /// <summary>
        /// The only generic capture source call returning void, so failures during cancellation are
        /// not reported through this delegate.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ncCancelCaptureSourceOperationDelegate(JalraliaInteropObj captureSource, Boolean userCancel);

        /// <summary>
        /// Page callback shared by the Jalralia and TWAIN create calls; it receives front and rear
        /// images as native pointers with their byte sizes, so copying them, for example with
        /// Marshal.Copy using frontBufferSize bytes, produces managed arrays.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ncCaptureSourceAcquireCallback(IntPtr frontBuffer, Int32 frontBufferSize, IntPtr rearBuffer, Int32 rearBufferSize);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncAcquireCaptureSourceDelegate(JalraliaInteropObj captureSource);

        /// <summary>
        /// Get passes the struct by ref so the native side can fill it; set passes it by value, so
        /// the native side only reads a copy.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncGetCaptureSourceSettingsDelegate(JalraliaInteropObj captureSource, ref InteropCaptureSourceSettings settings);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncSetCaptureSourceSettingsDelegate(JalraliaInteropObj captureSource, InteropCaptureSourceSettings settings);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncSuspendCaptureSourceDelegate(JalraliaInteropObj captureSource);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncResumeCaptureSourceDelegate(JalraliaInteropObj captureSource);

        #endregion

        #region Twain Capture Source Delegates

        /// <summary>
        /// appId and hWnd are passed by ref, so the native side receives pointers to the caller's
        /// variables; the new provider handle comes back through the last ref parameter.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncCreateTwainProviderDelegate(ref InteropTwainIdentity appId, ref JalraliaInteropObj hWnd, ref JalraliaInteropObj twainProvider);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ncDisposeTwainProviderDelegate(JalraliaInteropObj twainProvider);

        /// <summary>
        /// Returns the list of TWAIN sources as a native pointer plus an unsigned count; the
        /// per-entry layout is not expressed in this signature.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncGetTwainSourceListDelegate(JalraliaInteropObj twainProvider, out JalraliaInteropObj sources, out uint sourceSize);

        /// <summary>
        /// Takes a driverKey pointer, like the one from the device manager callback or
        /// ncGetCaptureSourceDeviceInfo, and returns the matching TWAIN data source as a pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncGetTwainNameFromHardwareDelegate(JalraliaInteropObj twainProvider, JalraliaInteropObj driverKey, out JalraliaInteropObj twainDS);

        /// <summary>
        /// Note the parameter order differs from ncCreateTwainProvider: hWnd comes first here and
        /// appId second; sourceId is passed by value, and both callbacks must stay referenced as
        /// long as the source can fire them.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncCreateTwainCaptureSourceDelegate(ref JalraliaInteropObj hWnd, ref InteropTwainIdentity appId, InteropTwainIdentity sourceId,
                                                                            ncCaptureSourceAcquireCallback pageCallback, ncTwainAcquireCompleteCallback completeCallback, ref JalraliaInteropObj twainSource);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ncDisposeTwainCaptureSourceDelegate(JalraliaInteropObj twainSource);

        /// <summary>
        /// Passes a Windows Forms Message by ref to the TWAIN source and returns a Boolean,
        /// marshaled as the default four-byte BOOL since no MarshalAs is given.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate Boolean ncProcessTwainMessageDelegate(JalraliaInteropObj twainSource, ref Message msg);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncGetTwainCaptureSourceSettingsDelegate(JalraliaInteropObj twainSource, ref InteropTwainCaptureSourceSettings settings);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncSetTwainCaptureSourceSettingsDelegate(JalraliaInteropObj twainSource, InteropTwainCaptureSourceSettings settings);

        /// <summary>
        /// Fires when a TWAIN acquisition ends, with a TwainReturnCode and a raw pointer for the
        /// description.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ncTwainAcquireCompleteCallback(TwainReturnCode result, JalraliaInteropObj resultDescription);

        #endregion

        #region Image Process 
        /// <summary>
        /// The byte array is marshaled as a pointer to its first element, so the native side learns
        /// the size only from nInImgLen; a 2,097,152-byte image must be passed with 2097152. The
        /// cropped result returns as a native pointer plus ncropLen, not as a managed array.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncCropImageAutoDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, Boolean bRemoveTriangularEdges, out JalraliaInteropObj pCropImg, out Int32 ncropLen);
        /// <summary>
        /// left, top, right and bottom give the manual crop rectangle as four Int32 values, passed
        /// in that order.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncCropImageManualDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, Int32 left, Int32 top, Int32 right, Int32 bottom, out JalraliaInteropObj pCropImg, out Int32 ncropLen);
        /// <summary>
        /// hysteresisLow and hysteresisHi are the two double thresholds that distinguish this crop
        /// mode from the other two.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncCropImageMobileDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, double hysteresisLow, double hysteresisHi, out JalraliaInteropObj pCropImg, out Int32 ncropLen);
        /// <summary>
        /// The file name is marshaled as an LPStr, so characters outside the system ANSI code page
        /// cannot be carried into the path.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncLoadImageBufferFromFileDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPStr)] String inImgFileName, out JalraliaInteropObj pInImg, out Int32 nInImgLen);
        /// <summary>
        /// Writes an in-memory image to disk in the requested JalraliaImageFormat; the output path
        /// is also an ANSI string.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncSaveImageBufferToFileDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, JalraliaImageFormat outImgFormat, [MarshalAs(UnmanagedType.LPStr)] String outImgFileName);
        /// <summary>
        /// Rotation by one of the ImageRotation values; the rotated image comes back as pointer
        /// plus length, like the other buffer operations.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncRotateDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)] Byte[] inImg, Int32 nInImg, ImageRotation rotation, out JalraliaInteropObj rotatedImg, out Int32 nRotatedImg);
        /// <summary>
        /// Rotation by an arbitrary angle passed as a Double, instead of an ImageRotation value.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncRotateAngleDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)] Byte[] inImg, Int32 nInImg, Double inRotationAngle, out JalraliaInteropObj rotatedImg, out Int32 nRotatedImg);
        /// <summary>
        /// Combines an ImageRotation value with an Int32 slope; the field backing this delegate is
        /// m_rotateSlope.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncRotateSlopeDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)] Byte[] inImg, Int32 nInImg, ImageRotation rotation, Int32 slope, out JalraliaInteropObj rotatedImg, out Int32 nRotatedImg);

        /// <summary>
        /// Scales by a single double zoomFactor and returns the resized image as pointer plus
        /// length.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncZoomDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)] Byte[] pInImg, Int32 nInImgLen, double zoomFactor, out JalraliaInteropObj pOutImg, out Int32 nOutImgLen);
        /// <summary>
        /// Takes a target width and height as Int32 values; the method name says the aspect ratio
        /// stays fixed.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncResizeAspectRatioFixedDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)] Byte[] pInImg, Int32 nInImgLen, Int32 inNewWidth, Int32 inNewHeight, out JalraliaInteropObj pOutImg, out Int32 nOutImgLen);
        /// <summary>
        /// Adaptive binarization needs no tuning input beyond the image bytes, unlike
        /// ncManualBinarize, which takes a contrast percentage.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncAdaptiveBinarizeDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, out JalraliaInteropObj pOutImg, out Int32 nOutImgLen);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncManualBinarizeDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, Int32 inContrastPercentage, out JalraliaInteropObj pOutImg, out Int32 nOutImgLen);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncEnhanceBackgroundDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, out JalraliaInteropObj pContrastAdjustImg, out Int32 ncontrastadjustLen);
        /// <summary>
        /// Converts an in-memory image to the requested JalraliaImageFormat and returns the
        /// converted bytes as pointer plus length.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncConvertImageBufferFormatDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, JalraliaImageFormat outImgFormat, out JalraliaInteropObj pOutImg, out Int32 nOutImgLen);
        /// <summary>
        /// bValid is marshaled as a one-byte U1 value, so the native side must write a single byte
        /// for it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncValidateImageFormatDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPStr)] String inImgFileName, [MarshalAs(UnmanagedType.U1)] out Boolean bValid, out JalraliaImageFormat outImgFormat);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncGetImageFormatFromBufferDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, out JalraliaImageFormat outImgFormat);
        /// <summary>
        /// Five Int32 outputs report width, height, horizontal and vertical resolution and bit
        /// depth for the image in the buffer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncGetImageInformationDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)] Byte[] inImg, Int32 inImgLength, out Int32 outWidth, out Int32 outHeight, out Int32 outHRes, out Int32 outVRes, out Int32 outBitDepth);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncDetectCompressionFactorDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPStr)] String inImgFileName, out Int32 outCompressionFactor);

        /// <summary>
        /// Buffer form of the compression factor query; inImgLength must match the bytes in inImg,
        /// since only the pointer crosses.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncDetectCompressionFactorBufferDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)] Byte[] inImg, Int32 inImgLength, out Int32 outCompressionFactor);

        /// <summary>
        /// outCompressedImgBufferQuality is passed in as an Int32; the compressed image comes back
        /// as pointer plus length.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncCompressImageDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, Int32 outCompressedImgBufferQuality, out JalraliaInteropObj pOutImg, out Int32 nOutImgLen);
        /// <summary>
        /// The blank page flag is marshaled as a one-byte U1 Boolean, the same as bValid in
        /// ncValidateImageFormat.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncDetectBlankPageDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, [MarshalAs(UnmanagedType.U1)] out Boolean bIsBlankPage);
        /// <summary>
        /// Takes two images, each with its own length: a regular buffer and a binary buffer, and
        /// returns a JalraliaDocumentType.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncAutoDetectDocumentTypeDelegate(JalraliaInteropObj pObject, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInImg, Int32 nInImgLen, [MarshalAs(UnmanagedType.LPArray)]Byte[] pInBinaryImg, Int32 nInBinaryImgLen, out JalraliaDocumentType classifiedDocType);
        /// <summary>
        /// Takes no arguments and returns the handle directly, which the image operations then take
        /// as pObject.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropObj ncCreateNCImageFacadeObjDelegate();
        /// <summary>
        /// The handle is declared out, so the caller passes its variable with the out keyword and
        /// it holds whatever the native side writes there after the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ncDisposeNCImageFacadeObjDelegate(out JalraliaInteropObj pObject);
        #endregion

        #region DocumentFormats

        /// <summary>
        /// DocumentFormatOptions is passed by value and the new document-format handle is returned
        /// directly, without an error code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropObj ncDocFormatCreateDelegate(DocumentFormatOptions docFormatOptions);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ncDocFormatDisposeDelegate(out JalraliaInteropObj docFormatObj);
        /// <summary>
        /// The string array is marshaled as an array of ANSI char pointers with no length attached,
        /// so for three paths the native side needs totalImages set to 3 to know where the array
        /// ends.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncDocFormatCreateMultiPageTiffDelegate(JalraliaInteropObj docFormatObj, [MarshalAs(UnmanagedType.LPStr)] String inputImagePath, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] imgPathsToAppend, Int32 totalImages);

        /// <summary>
        /// Same shape as the multi-page TIFF call, with PDF paths; the count parameter keeps the
        /// name totalImages here too.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncDocFormatCreatePDFDelegate(JalraliaInteropObj docFormatObj, [MarshalAs(UnmanagedType.LPStr)] String inputPdfPath, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] pdfPathsToAppend, Int32 totalImages);
        /// <summary>
        /// Reads the page count of a file given by path into an out int.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncDocFormatGetNumberOfPagesDelegate(JalraliaInteropObj docFormatObj, [MarshalAs(UnmanagedType.LPStr)] string inputFilePath, out int nNumberOfPages);

        /// <summary>
        /// Loads one page, chosen by pageNo, into native memory and returns its pointer and length.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncDocFormatLoadPageDelegate(JalraliaInteropObj docFormatObj, [MarshalAs(UnmanagedType.LPStr)] string inputFilePath, int pageNo, out JalraliaInteropObj pLoadedImg, out int nLoadedImgLen);

        /// <summary>
        /// Takes separate input and output paths, so the inserted result is written to
        /// outputFilePath.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncDocFormatInsertDelegate(JalraliaInteropObj docFormatObj, [MarshalAs(UnmanagedType.LPStr)] string inputFilePath, [MarshalAs(UnmanagedType.LPStr)] string fileToInsertPath, int pageNo, [MarshalAs(UnmanagedType.LPStr)] string outputFilePath);

        /// <summary>
        /// Deletes page pageNo from the input document and writes the result to outputFilePath.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncDocFormatDeleteDelegate(JalraliaInteropObj docFormatObj, [MarshalAs(UnmanagedType.LPStr)] string inputFilePath, int pageNo, [MarshalAs(UnmanagedType.LPStr)] string outputFilePath);

        /// <summary>
        /// Returns the extracted files as a native pointer plus nNumberOfFiles.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate JalraliaInteropError ncDocFormatExtractDelegate(JalraliaInteropObj docFormatObj, [MarshalAs(UnmanagedType.LPStr)] string inputDocument, [MarshalAs(UnmanagedType.LPStr)] string outputExtractionDirectory, out JalraliaInteropObj ptrListOfFiles, out int nNumberOfFiles);
        #endregion

        #region Delegate References

        #region Device Manager Delegates

        /// <summary>
        /// The bound delegates are kept in fields so they live as long as this instance; each field
        /// is assigned only in SetupDelegates and read only by its property.
        /// </summary>
        private ncCreateDeviceManagerDelegate m_createDeviceManager;
        private ncDisposeDeviceManagerDelegate m_disposeDeviceManager;
        private ncAddDeviceClassFilterDelegate m_addDeviceClassFilter;
        private ncRemoveDeviceClassFilterDelegate m_removeDeviceClassFilter;

        #endregion

        #region Jalralia Capture Source Delegates

        /// <summary>
        /// Fields for operations that exist only for the Jalralia capture source type.
        /// </summary>
        private ncCreateJalraliaCaptureSourceDelegate m_createJalraliaCaptureSource;
        private ncDisposeJalraliaCaptureSourceDelegate m_disposeJalraliaCaptureSource;
        private ncCalibrateJalraliaCaptureSourceDelegate m_calibrateJalraliaCaptureSource;
        private ncCleanJalraliaCaptureSourceDelegate m_cleanJalraliaCaptureSource;
        private ncCheckJalraliaCaptureSourceCalibrationDelegate m_checkJalraliaCalibration;
        private ncCheckJalraliaCaptureSourcePaperDelegate m_checkJalraliaPaper;

        #endregion

        #region Generic Capture Source Delegates

        /// <summary>
        /// Fields for the capture source operations that take a generic captureSource handle.
        /// </summary>
        private ncGetCaptureSourceDeviceInfoDelegate m_getCaptureSourceDeviceInfo;
        private ncLoadCaptureSourceDelegate m_loadCaptureSource;
        private ncUnloadCaptureSourceDelegate m_unloadCaptureSource;
        private ncCancelCaptureSourceOperationDelegate m_cancelCaptureSource;
        private ncAcquireCaptureSourceDelegate m_acquireCaptureSource;
        private ncGetCaptureSourceSettingsDelegate m_getCaptureSourceSettings;
        private ncSetCaptureSourceSettingsDelegate m_setCaptureSourceSettings;
        private ncSuspendCaptureSourceDelegate m_suspendCaptureSource;
        private ncResumeCaptureSourceDelegate m_resumeCaptureSource;

        #endregion

        #region Twain Capture Source Delegates

        /// <summary>
        /// Fields for the TWAIN provider and source; m_getTwainSourceSettings and
        /// m_setTwainSourceSettings share export names with the generic settings fields above.
        /// </summary>
        private ncCreateTwainProviderDelegate m_createTwainProvider;
        private ncDisposeTwainProviderDelegate m_disposeTwainProvider;
        private ncGetTwainSourceListDelegate m_getTwainSourceList;
        private ncGetTwainNameFromHardwareDelegate m_getTwainName;
        private ncCreateTwainCaptureSourceDelegate m_createTwainSource;
        private ncDisposeTwainCaptureSourceDelegate m_disposeTwainSource;
        private ncProcessTwainMessageDelegate m_processTwainMessage;
        private ncGetTwainCaptureSourceSettingsDelegate m_getTwainSourceSettings;
        private ncSetTwainCaptureSourceSettingsDelegate m_setTwainSourceSettings;
        #endregion
        #region ImageProcess
        /// <summary>
        /// Fields for the image operations; every operation in this group returns a
        /// JalraliaInteropError, apart from the facade create and dispose calls.
        /// </summary>
        private ncCropImageAutoDelegate _ncCropImageAuto;
        private ncCropImageManualDelegate _ncCropImageManual;
        private ncCropImageMobileDelegate _ncCropImageMobile;
        private ncLoadImageBufferFromFileDelegate _ncLoadImageBufferFromFile;
        private ncSaveImageBufferToFileDelegate _ncSaveImageBufferToFile;
        private ncRotateDelegate _ncRotate;
        private ncRotateAngleDelegate _ncRotateAngle;
        private ncRotateSlopeDelegate m_rotateSlope;
        private ncZoomDelegate _ncZoom;
        private ncResizeAspectRatioFixedDelegate _ncResizeAspectRatioFixed;
        private ncAdaptiveBinarizeDelegate _ncAdaptiveBinarize;
        private ncManualBinarizeDelegate _ncManualBinarize;
        private ncEnhanceBackgroundDelegate _ncEnhanceBackground;
        private ncConvertImageBufferFormatDelegate _ncConvertImageBufferFormat;
        private ncValidateImageFormatDelegate _ncValidateImageFormat;
        private ncGetImageFormatFromBufferDelegate _ncGetImageFormatFromBuffer;
        private ncGetImageInformationDelegate _ncGetImageInformation;
        private ncDetectCompressionFactorDelegate _ncDetectCompressionFactor;
        private ncDetectCompressionFactorBufferDelegate _ncDetectCompressionFactorBuffer;

        /// <summary>
        /// Compression, blank page detection, document type detection and the create and dispose
        /// pair for the image facade object.
        /// </summary>
        private ncCompressImageDelegate _ncCompressImage;
        private ncDetectBlankPageDelegate _ncDetectBlankPage;
        private ncAutoDetectDocumentTypeDelegate _ncAutoDetectDocumentType;
        private ncCreateNCImageFacadeObjDelegate _ncCreateNCImageFacadeObj;
        private ncDisposeNCImageFacadeObjDelegate _ncDisposeNCImageFacadeObj;
        #endregion
        #region DocumentFormats

        /// <summary>
        /// Fields for the document-format group; their export strings in SetupDelegates differ from
        /// the field names, so search the native library by the string, not the field.
        /// </summary>
        private ncDocFormatCreateDelegate _ncDocFormatCreate;
        private ncDocFormatDisposeDelegate _ncDocFormatDispose;
        private ncDocFormatCreateMultiPageTiffDelegate _ncDocFormatCreateMultiPageTiff;
        private ncDocFormatCreatePDFDelegate _ncDocFormatCreatePDF;
        private ncDocFormatGetNumberOfPagesDelegate _ncDocFormatGetNumberOfPages;
        private ncDocFormatLoadPageDelegate _ncDocFormatLoadPage;
        private ncDocFormatInsertDelegate _ncDocFormatInsertPage;
        private ncDocFormatDeleteDelegate _ncDocFormatDeletePage;
        private ncDocFormatExtractDelegate _ncDocFormatExtract;

        #endregion

        #endregion

        #endregion
    }
}
