using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Twain
{
    /// <summary>
    /// The result of a TWAIN acquire: its TWAIN code, the common result kind and a description.
    /// </summary>
    public class TwainCaptureSourceResult : ITwainCaptureSourceResult
    {
        public TwainCaptureSourceResult(TwainReturnCode code, CaptureSourceResult result, string description)
        {
            m_code = code;
            m_result = result;
            m_desc = description;
        }

        public TwainReturnCode Code { get { return m_code; } }
        public CaptureSourceResult ResultType { get { return m_result; } }
        public string Description { get { return m_desc; } }

        private TwainReturnCode m_code;
        private CaptureSourceResult m_result;
        private string m_desc;
    }
}
