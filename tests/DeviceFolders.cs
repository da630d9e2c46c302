using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

namespace Jalralia.SDK.Tests
{
    /// <summary>
    /// The device and paper folders the native stand-in reads, made afresh for a test.
    /// </summary>
    internal sealed class DeviceFolders
    {
        public const string UsbClass = "{A5DCBF10-6530-11D2-901F-00C04FB951ED}";
        public const string ImageClass = "{6BDD1FC6-810F-11D0-BEC7-08002BE2092F}";

        public readonly string Devices, Feed;

        public DeviceFolders()
        {
            string root = Path.Combine(Path.GetTempPath(), "jalralia-devices-" + Guid.NewGuid().ToString("N"));
            Devices = Directory.CreateDirectory(Path.Combine(root, "bus")).FullName;
            Feed = Directory.CreateDirectory(Path.Combine(root, "feed")).FullName;
            Environment.SetEnvironmentVariable("JALRALIA_DEVICES", Devices);
            Environment.SetEnvironmentVariable("JALRALIA_FEED", Feed);
        }

        public void Plug(string file, string vid, string pid, string name, string deviceClass = UsbClass)
        {
            File.WriteAllText(Path.Combine(Devices, file), "vid=" + vid + "\npid=" + pid + "\nname=" + name + "\ndriverkey=key-" + file + "\nclass=" + deviceClass + "\n");
        }

        public void PlugAdf()
        {
            Plug("adf", "0A1A", "0102", "Jalralia ADF");
        }

        public void Pull(string file)
        {
            File.Delete(Path.Combine(Devices, file));
        }

        public void Touch(string file)
        {
            File.WriteAllText(Path.Combine(Devices, file), string.Empty);
        }

        public void AddSheets(int count)
        {
            for (int i = 1; i <= count; i++)
                File.WriteAllBytes(Path.Combine(Feed, "sheet" + i + ".png"), TestImages.Page(100 + 10 * i, 80));
        }

        /// <summary>
        /// Waits, a few seconds at most, for the stand-in's watcher to make the condition true.
        /// </summary>
        public static bool Eventually(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(30);
            return condition();
        }

        /// <summary>
        /// Gives the watcher time to see a change it must not report.
        /// </summary>
        public static void Settle()
        {
            Thread.Sleep(300);
        }
    }
}
