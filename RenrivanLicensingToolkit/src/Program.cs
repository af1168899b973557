using System;
using System.Threading;
using System.Windows.Forms;
using Renrivan.Licensing.Toolkit.Specific;

namespace Renrivan.Licensing.Toolkit
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // BackgroundWork raises a worker's failure on this thread's context; it is shown, not
            // fatal. Mono's context would drop an exception of posted work, so posted work runs
            // through ErrorDisplayingContext.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new ErrorDisplayingContext());

            MainView view = new MainView();
            view.ViewModel.MainModel.ModelFactory = new ModelFactory();

            Application.Run(view);
        }

        /// <summary>
        /// Shows an error's message, with the message of the error behind it. A BackgroundException
        /// shows the worker's error that it carries.
        /// </summary>
        public static void DisplayError(Exception ex)
        {
            BackgroundException background = ex as BackgroundException;

            if (background != null && background.Error != null)
            {
                ex = background.Error;
            }

            string message = ex.Message;

            if (ex.InnerException != null)
            {
                message += Environment.NewLine + Environment.NewLine + ex.InnerException.Message;
            }

            MessageBox.Show(message, "RENRIVAN Deployment Toolkit", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The UI thread's context: work posted to it that fails shows its error.
        /// </summary>
        sealed class ErrorDisplayingContext : SynchronizationContext
        {
            readonly SynchronizationContext _context = new WindowsFormsSynchronizationContext();

            public override void Post(SendOrPostCallback d, object state)
            {
                _context.Post(value =>
                {
                    try
                    {
                        d(value);
                    }
                    catch (Exception ex)
                    {
                        DisplayError(ex);
                    }
                }, state);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                _context.Send(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
