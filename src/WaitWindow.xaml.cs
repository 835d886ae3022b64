using System;
using System.Threading.Tasks;
using System.Windows;

namespace DORDARIO.DzIMAGE.DzImageViewer
{
    /// <summary>
    /// Modal window that asks the user to wait while func runs on a worker thread.
    /// </summary>
    public partial class WaitWindow : Window
    {
        public WaitWindow()
        {
            InitializeComponent();
        }

        public class WaitParams
        {
            public Func<object, object> func;
        }

        /// <summary>
        /// Runs func on a worker thread while the UI thread keeps pumping behind the modal window,
        /// closes the window when func ends and returns func's result.
        /// </summary>
        public static object DoWait(WaitParams param)
        {
            WaitWindow window = new WaitWindow();
            Task<object> task = null;

            window.Loaded += (s, e) =>
            {
                task = Task.Run(() => param.func(null));
                task.ContinueWith(t => window.Close(), TaskScheduler.FromCurrentSynchronizationContext());
            };
            // The window stays until func ends: returning earlier would block on a func that waits
            // for this thread.
            window.Closing += (s, e) => e.Cancel = task != null && !task.IsCompleted;
            window.ShowDialog();

            return task.Result;
        }
    }
}
