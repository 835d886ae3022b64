using System;
using System.IO;
using System.Linq;

namespace DORDARIO.DzIMAGE.DzImageViewer.DebugLogClass
{
    /// <summary>
    /// Appends lines to debug.log in a folder of its own under the user's local application data.
    /// </summary>
    public static class DebugLog
    {
        public static void WriteLines(params string[] lines)
        {
            string folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PicturePrint");
            Directory.CreateDirectory(folder);
            File.AppendAllLines(Path.Combine(folder, "debug.log"),
                new[] { DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") }.Concat(lines));
        }
    }
}
