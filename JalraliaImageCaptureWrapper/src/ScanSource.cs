using System.Collections.Generic;

namespace JalraliaImageCaptureWrapper
{
    /// <summary>
    /// A scan source as a backend of <see cref="ITWAINCapture"/> describes it.
    /// </summary>
    public class ScanSource
    {
    }

    /// <summary>
    /// The list of scan sources that <see cref="ITWAINCapture.GetTWAINSources"/> returns.
    /// </summary>
    public class ScanSources : List<ScanSource>
    {
    }

    /// <summary>
    /// A scan request handed to <see cref="ITWAINCapture.Aquire"/>.
    /// </summary>
    public class ScanCommand
    {
    }
}
