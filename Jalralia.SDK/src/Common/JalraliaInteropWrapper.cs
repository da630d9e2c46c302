/*
 * Loads a native library from a configurable folder with the Win32 loader, binds its exports to
 * managed delegates by name, and turns native error codes into .NET exceptions. Load compares the
 * stored path with ConfigurationUtility.m_sdkPath to decide whether to reload. When it reloads, it
 * frees any old module, loads the new one and then calls SetupDelegates, which subclasses extend
 * to bind their own exports through GetFunction. The handle, path and flag belong to each
 * instance, but every method locks one static object shared by all wrappers.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Jalralia.SDK.Common
{
    public abstract class JalraliaInteropWrapper
    {
        #region Enums
        /// <summary>
        /// Codes the native functions return; HandleInteropError throws a matching exception for
        /// each of them except None.
        /// </summary>
        public enum JalraliaInteropError
        {
            None = 0,		// The member has no associated data(nucleus) and the nucleus is NULL
            Unhandled,		// Caught an unhandled exception and handled the situation
            General,		// A general untracked (unknown) error occurred
            Parameter,		// The value of one parameter is not valid
            Memory,			// Memory allocation failed
            FileNotFound,	// A specified file can not be found
            InvalidData,	// A function encounters an invalid data
            NullReference,	// The reference to an object or a value is null
            InvalidOperation,// An operation is invalid for a given object state
            WorkflowError	// An error occured while performing a task from a sequence
        } 
        #endregion

        /// <summary>
        /// Managed signatures for the three exports that the base SetupDelegates binds: freeing
        /// native memory, and reading the last error's summary and details as pointers.
        /// </summary>
        public delegate void ncFreeMemoryDelegate(IntPtr memToFree);
        public delegate IntPtr ncGetLastErrorSummaryDelegate();
        public delegate IntPtr ncGetLastErrorDetailsDelegate();


        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool FreeLibrary(System.IntPtr hModule);

        /// <summary>
        /// Tells LoadLibraryEx to resolve the library's own dependencies from the folder of the
        /// full path it is given.
        /// </summary>
        const uint LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008;

        /// <summary>
        /// Static, so one lock serialises every wrapper instance. C# locks are re-entrant, which
        /// lets Load call Unload, SetupDelegates and GetFunction while it already holds the lock.
        /// </summary>
        private static readonly object m_lockObj = new object();

        /// <summary>
        /// Path the current module came from; Load compares it with ConfigurationUtility.m_sdkPath
        /// to decide whether to reload.
        /// </summary>
        private string _modulePath = string.Empty;
        /// <summary>
        /// True until the first load and again after Unload. It forces Load to load even when the
        /// paths match, for example when both are empty.
        /// </summary>
        private bool _initialLoad = true;
        private IntPtr _hModule = IntPtr.Zero;
        
        //Member Functions
        public string GetString(IntPtr lpString, bool freeMemory)
        {
            lock (m_lockObj)
            {
                // A zero pointer gives an empty string and skips the free call.
                if (lpString == IntPtr.Zero) return string.Empty;

                // The text is copied into a managed string before any free, so the result outlives
                // the native buffer.
                string result = Marshal.PtrToStringUni(lpString);

                // With true, the buffer is released through the library's ncFreeMemory export, so
                // the caller must own it; with false, it is left alone.
                if (freeMemory)
                    ncFreeMemory(lpString);

                return result;
            }
        }

        public string GetStringAnsi(IntPtr lpString, bool freeMemory)
        {
            lock (m_lockObj)
            {
                if (lpString == IntPtr.Zero) return string.Empty;

                // Same as GetString, but reads a null-terminated ANSI string.
                string result = Marshal.PtrToStringAnsi(lpString);

                if (freeMemory)
                    ncFreeMemory(lpString);

                return result;
            }
        }

        public void HandleInteropError(JalraliaInteropError errorCode)
        {
            lock (m_lockObj)
            {
                string errorSummary = string.Empty;
                string errorDetails = string.Empty;

                // Error text is fetched only for a failure code, so a successful call never
                // touches the error exports.
                if (errorCode != JalraliaInteropError.None)
                {
                    IntPtr pSummary = ncGetLastErrorSummary();
                    errorSummary = Marshal.PtrToStringUni(pSummary);

                    IntPtr pDetails = ncGetLastErrorDetails();
                    errorDetails = Marshal.PtrToStringUni(pDetails);
                }

                // None, and any integer outside the enum, matches no case and returns without
                // throwing.
                switch (errorCode)
                {
                    // FileNotFound puts the details in the message and the summary in FileName;
                    // Parameter below passes details as the message and summary as the parameter
                    // name.
                    case JalraliaInteropError.FileNotFound:
                        throw new FileNotFoundException(errorDetails, errorSummary);
                    case JalraliaInteropError.InvalidData:
                        throw new InvalidDataException(errorSummary);
                    case JalraliaInteropError.Memory:
                        throw new OutOfMemoryException(errorSummary);
                    case JalraliaInteropError.NullReference:
                        throw new NullReferenceException(errorSummary);
                    case JalraliaInteropError.Parameter:
                        throw new ArgumentException(errorDetails, errorSummary);
                    case JalraliaInteropError.InvalidOperation:
                        throw new InvalidOperationException(errorSummary);
                    case JalraliaInteropError.Unhandled:
                    case JalraliaInteropError.General:
                    case JalraliaInteropError.WorkflowError:
                        // These three codes share one SystemException whose message is the
                        // summary, a CRLF, then the details.
                        throw new SystemException(errorSummary + "\r\n" + errorDetails);
                }
            }
        }

        public void Load(string dllName) 
        {
            lock (m_lockObj)
            {
                // Reloads only when the configured SDK path differs from the stored one, or when
                // nothing has been loaded since construction or Unload; otherwise the call does
                // nothing.
                if (Configuration.ConfigurationUtility.m_sdkPath != _modulePath || _initialLoad)
                {
                    // The old module is freed before the new one is loaded, and before the path is
                    // updated, since Unload clears it. If freeing fails, this throws.
                    Unload();

                    _initialLoad = false;
                    _modulePath = Configuration.ConfigurationUtility.m_sdkPath;

                    // Sets the process-wide current directory to this assembly's folder, so the
                    // fallback below and any relative path given to GetFullPath resolve against
                    // it.
                    Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    
                    string dllPath = string.Empty;

                    // A blank configured path loads dllName from the assembly's folder; otherwise
                    // it comes from the full form of the configured folder, so 'bin' becomes
                    // '<assembly folder>\bin\<dllName>'.
                    if (_modulePath.Trim() != string.Empty)
                        dllPath = Path.Combine(Path.GetFullPath(_modulePath), dllName);
                    else
                        dllPath = Path.Combine(Environment.CurrentDirectory, dllName);

                    _hModule = LoadLibraryEx(dllPath, IntPtr.Zero, LOAD_WITH_ALTERED_SEARCH_PATH);

                    if (_hModule == IntPtr.Zero)
                    {
                        // Read right after the failing call, because SetLastError = true keeps the
                        // Win32 code only until the next marshalled call.
                        int errCode = Marshal.GetLastWin32Error();
                        throw new ApplicationException(string.Format("Unable to load {0} at location {1}. Check the configuration path and try again.\n Error code {2}", dllName, dllPath, errCode));
                    }

                    // Delegates are rebound after every load because exports of a freed module
                    // cannot be called.
                    SetupDelegates();
                }
            }
        }

        public T GetFunction<T>(string inFunctionName) where T : class
        {
            lock (m_lockObj)
            {
                // With no module loaded, the caller gets null rather than an exception.
                if (_hModule == IntPtr.Zero)
                    return null;

                IntPtr functionPtr = GetProcAddress(_hModule, inFunctionName);

                // A missing export throws, and since SetupDelegates runs inside Load, the whole
                // Load call fails.
                if (functionPtr == IntPtr.Zero)
                {
                    throw new ApplicationException("Invalid Library!");
                }

                try
                {
                    return Marshal.GetDelegateForFunctionPointer(functionPtr, typeof(T)) as T;
                }
                catch
                {
                    // If no delegate of type T can be built from the pointer, for example because
                    // T is not a delegate type, the caller gets null.
                    return null;
                }
            }
        }

        public void Unload()
        {
            lock (m_lockObj)
            {
                // Unloading with nothing loaded does nothing.
                if (_hModule != IntPtr.Zero)
                {
                    if (!FreeLibrary(_hModule))
                    {
                        int result = Marshal.GetLastWin32Error();
                        throw new ApplicationException(String.Format("There was an error during dll unloading : error - {0}", result));
                    }

                    // State is cleared only after FreeLibrary succeeds; on failure the handle is
                    // kept and an exception is thrown.
                    _hModule = IntPtr.Zero; 

                    // Clearing the flag and path makes the next Load reload even if the configured
                    // path has not changed.
                    _initialLoad = true;
                    _modulePath = "";
                }
            }
        }

        /// <summary>
        /// Overrides must call this first, since HandleInteropError and GetString with freeMemory
        /// rely on these delegates.
        /// </summary>
        protected virtual void SetupDelegates()
        {
            lock (m_lockObj)
            {
                this._ncFreeMemory = this.GetFunction<ncFreeMemoryDelegate>("ncFreeMemory");
                this._ncGetLastErrorSummary = this.GetFunction<ncGetLastErrorSummaryDelegate>("ncGetLastErrorSummary");
                this._ncGetLastErrorDetails = this.GetFunction<ncGetLastErrorDetailsDelegate>("ncGetLastErrorDetails");
            }
        }

        #region delegates
        public ncFreeMemoryDelegate ncFreeMemory { get { return _ncFreeMemory; } }
        public ncGetLastErrorSummaryDelegate ncGetLastErrorSummary { get { return _ncGetLastErrorSummary; } }
        public ncGetLastErrorDetailsDelegate ncGetLastErrorDetails { get { return _ncGetLastErrorDetails; } }

        private ncFreeMemoryDelegate _ncFreeMemory = null;
        private ncGetLastErrorSummaryDelegate _ncGetLastErrorSummary = null;
        private ncGetLastErrorDetailsDelegate _ncGetLastErrorDetails = null;
        #endregion

        /// <summary>
        /// Frees the module through Unload, so it throws if FreeLibrary fails.
        /// </summary>
        public void Dispose()
        {
            Unload();
        }
    }
}
