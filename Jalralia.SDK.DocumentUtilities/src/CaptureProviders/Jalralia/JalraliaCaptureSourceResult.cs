/*
 * Holds the outcome of a Jalralia capture source operation as a result code, a general result type
 * and a text description, all set once in the constructor.
 */
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    public class JalraliaCaptureSourceResult : IJalraliaCaptureSourceResult
    {
        public JalraliaCaptureSourceResult(JalraliaResultCode code, CaptureSourceResult result, string description)
        {
            m_code = code;
            m_result = result;
            m_desc = description;
        }

        /// <summary>
        /// None of the properties have setters, so the values never change after construction.
        /// </summary>
        public JalraliaResultCode Code { get { return m_code; } }
        
        public CaptureSourceResult ResultType { get { return m_result; } }
        public string Description { get { return m_desc; } }

        private JalraliaResultCode m_code;
        private CaptureSourceResult m_result;
        private string m_desc;
    }
}
