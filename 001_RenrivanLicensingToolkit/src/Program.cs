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

            // BackgroundWork raises a worker's failure on this thread; it is shown, not fatal.
            Application.ThreadException += Application_ThreadException;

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

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            DisplayError(e.Exception);
        }
    }
}
