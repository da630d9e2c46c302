/*
 * Holds one captured page: the front and rear image bytes plus its page number, all fixed at
 * construction.
 */
using System;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource
{
    public class CapturePage : ICapturePage
    {
        #region ICapturePage
        public byte[] FrontImage
        {
            get
            {
                return m_frontImage;
            }
        }
        public byte[] RearImage
        {
            get
            {
                return m_rearImage;
            }
        }
        public int PageNumber
        {
            get
            {
                return m_pageNumber;
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Empty body: the page holds only managed arrays and an int, and releases nothing here.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        #region Members
        #region Public Members
        /// <summary>
        /// The arrays are stored by reference, not copied, so later changes to the caller's arrays
        /// show through FrontImage and RearImage.
        /// </summary>
        public CapturePage(byte[] frontImage, byte[] rearImage, int pageNumber)
        {
            m_frontImage = frontImage;
            m_rearImage = rearImage;
            m_pageNumber = pageNumber;
        }
        #endregion
        #region Private Members
        private readonly byte[] m_frontImage;
        private readonly byte[] m_rearImage;
        private readonly int m_pageNumber;
        #endregion
        #endregion
    }
}
