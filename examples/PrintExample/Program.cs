using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using DORDARIO.DzIMAGE.DzImageViewer;

namespace PrintExample
{
    /// <summary>
    /// Plays the viewer's part: PrintExample.exe picture-id [frame-image]
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application app = new Application() { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            // Startup runs on the dispatcher, so DoPrint captures the dispatcher's SynchronizationContext.
            app.Startup += (s, e) =>
            {
                PicturePrintWindow.DoPrint(int.Parse(args[0]), (o) =>
                    args.Length > 1 ? new BitmapImage(new Uri(Path.GetFullPath(args[1]))) : null);
                app.Shutdown();
            };
            app.Run();
        }
    }
}
