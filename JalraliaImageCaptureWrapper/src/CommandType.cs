/*
 * Declares one enumeration that mixes request kinds, such as scan and cancel, with result kinds,
 * such as success and paper jam.
 */
namespace JalraliaImageCaptureWrapper
{
    /// <summary>
    /// Members get implicit values from zero in declaration order, so reordering them shifts later
    /// numbers.
    /// </summary>
    public enum CommandType
    {
        checkpaper,
        loadsource,
        getcapabilities,
        scan,
        scannerconnected,
        cancelscan,
        healthcheck,
        killprocess,
        reinitialize,
        error,
        success,
        scaninprogress,
        connected,
        disconnected,
        failure,
        ScanButton,
        ScanCustomButton,
        notconnected,
        cropImage,
        paperjam,
        rescan,
        recalibrate,
        isHeliumAppLaunched,
        launchChildWinForPDFActionCallback,
        combinedPDF,
        clean,
        invokeScan,
        message
    };

}
