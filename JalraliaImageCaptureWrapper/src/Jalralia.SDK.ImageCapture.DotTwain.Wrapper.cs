/*
 * Declares the contract a scan-source backend implements: listing sources, querying capabilities,
 * checking connection and paper, acquiring, cancelling and reporting an error code.
 */
using JalraliaImageCaptureWrapper;
using System.Drawing.Imaging;
using System.Net.Sockets;

namespace JalraliaImageCaptureWrapper
{
    public interface ITWAINCapture
    {
        ScanSource GetCapabilities(string source);

        void Cancel();

        void Aquire(ScanCommand command);

        bool IsSourceConnected(string source);

        bool IsPaperAvailable(string source);

        int GetErrorCode();

        ScanSources GetTWAINSources();
    }
}
