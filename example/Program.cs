/*
 * Scans, filters and binds one batch of pages in a fixed sequence. A DeviceManager filtered to USB
 * devices passes device events to a JalraliaCaptureProvider, whose connection event hands over the
 * capture source and releases a wait. The source is loaded, set to feed, made to acquire, and
 * unloaded once completion is signalled or the wait times out, while a page handler collects the
 * images. Each image that is not blank is cropped and saved as a PNG, and the saved files are
 * joined into one PDF. Exit code 1 means no scanner was found or no page was kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Jalralia.SDK.DocumentUtilities.Formats;
using Jalralia.SDK.DocumentUtilities.Imaging;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders.Jalralia;
using Jalralia.SDK.DocumentUtilities.nCapture.DeviceManager;
using Jalralia.SDK.Imaging;

namespace JalraliaExample
{
    /// <summary>
    /// Scans every sheet in the feeder of the first Jalralia scanner plugged in, drops blank pages,
    /// crops the others and joins them into one PDF in the output folder.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The SDK changes the current folder when it loads, so the output path is fixed first.
            string output = Path.GetFullPath(args.Length > 0 ? args[0] : "scan-output");
            Directory.CreateDirectory(output);

            using (var devices = new DeviceManager())
            {
                var provider = new JalraliaCaptureProvider();
                var connected = new ManualResetEvent(false);
                IJalraliaCaptureSource scanner = null;
                // Subscribed before ConnectReceiver so the first connection event reaches it; any
                // later connection event replaces scanner with its source.
                provider.OnSourceConnectionChange += (sender, e) => { if (e.Connected) { scanner = e.CaptureSource; connected.Set(); } };
                devices.AddDeviceClassFilter(DeviceManager.GUID_DEVINTERFACE_USB_DEVICE);
                devices.ConnectReceiver(provider);
                // Waits at most ten seconds for a connection; without one the program exits with 1
                // and never touches scanner, which would still be null.
                if (!connected.WaitOne(TimeSpan.FromSeconds(10)))
                {
                    Console.WriteLine("No Jalralia scanner is plugged in.");
                    return 1;
                }

                var pages = new List<byte[]>();
                var done = new ManualResetEvent(false);
                string outcome = null;
                // Only the front image of each page is kept; a rear image is dropped. Both
                // handlers are attached before Acquire.
                scanner.OnAcquirePageComplete += (sender, e) => pages.Add(e.Page.FrontImage);
                scanner.OnAcquireComplete += (sender, e) => { outcome = e.Result.ResultType + " (" + e.Result.Code + ")"; done.Set(); };
                // The source is loaded before its settings are read and changed, and Feeder is
                // turned on only when the source supports it.
                scanner.Load();
                if (scanner.Settings.Feeder.IsSupported)
                    scanner.Settings.Feeder.CurrentValue = true;
                scanner.Acquire();
                // The wait's result is not checked: after 60 seconds without completion the
                // program goes on with the pages received so far, and outcome stays null, which
                // prints as empty text.
                done.WaitOne(TimeSpan.FromSeconds(60));
                scanner.Unload();
                Console.WriteLine("Scanned {0} pages with {1}: {2}", pages.Count, scanner.Name, outcome);

                var kept = new List<string>();
                using (var imaging = new JalraliaImaging())
                {
                    foreach (byte[] page in pages)
                    {
                        if (imaging.IsBlankPage(page))
                            continue;
                        // Names follow the count of kept pages, so they stay consecutive when
                        // blanks are skipped: blank, page, page gives page1.png and page2.png.
                        string file = Path.Combine(output, "page" + (kept.Count + 1) + ".png");
                        imaging.SaveImageBufferToFile(imaging.Crop(page, false), JalraliaImageFormat.Png, file);
                        kept.Add(file);
                    }
                }
                Console.WriteLine("Kept {0} pages, dropped {1} blank", kept.Count, pages.Count - kept.Count);
                // When every page was blank, no PDF is written and the exit code is 1.
                if (kept.Count == 0)
                    return 1;

                string pdf = Path.Combine(output, "scan.pdf");
                // File.Delete does not throw when the file is absent, so any earlier scan.pdf is
                // removed before the new one is made.
                File.Delete(pdf);
                using (var formats = new JalraliaFormats(new DocumentFormatOptions()))
                {
                    // The PDF pages follow the order of kept, which is the order in which the
                    // pages arrived.
                    formats.CreatePDF(kept.ToArray(), pdf);
                    Console.WriteLine("Wrote {0} with {1} pages", pdf, formats.GetNumberOfPages(pdf));
                }
            }
            return 0;
        }
    }
}
