/*
 * Event arguments for a button event on a Jalralia capture source, carrying the source through the
 * generic base class and the button in its own field.
 */
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia
{
    /// <summary>
    /// Event arguments class for <see cref="IJalraliaCaptureSource"/> button events.
    /// </summary>
    public class JalraliaCaptureSourceButtonEventArgs : CaptureSourceEventArgs<IJalraliaCaptureSource, IJalraliaCaptureSourceSettings, IJalraliaCapturePage, IJalraliaCaptureSourceResult>
    {
        #region Members

        /// <summary>
        /// The source goes to CaptureSourceEventArgs, and the button value is kept here.
        /// </summary>
        public JalraliaCaptureSourceButtonEventArgs(IJalraliaCaptureSource captureSource, JalraliaCaptureSourceButton button)
            : base(captureSource)
        {
            m_button = button;
        }

        /// <summary>
        /// Get the button associated with this instance.
        /// </summary>
        public JalraliaCaptureSourceButton Button
        {
            get
            {
                return m_button;
            }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Assigned only in the constructor, so Button never changes.
        /// </summary>
        private JalraliaCaptureSourceButton m_button;
        #endregion
    }
}
