using System;
using System.Windows.Forms;
using System.Threading;
using DashBoard.Controller;
using DashBoard.View;

namespace DashBoard
{
    static class Program
    {
        /// <summary>
        /// This single instance is handed to the login form.
        /// </summary>
        static clsMain cMain = new clsMain();

        [STAThread]
        static void Main()
        {
            // Add the event handler for handling UI thread exceptions to the event.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException); 
            Application.ThreadException += new ThreadExceptionEventHandler(ErrorHandlerUIThread);
            // Add the event handler for handling non-UI thread exceptions to the event. 
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(ErrorHandlerDomain);

            //Application Design
            Application.EnableVisualStyles();
            // This must run before the first window is created, or it throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);

            //Login Form
            Application.Run(new frmLogin(cMain));
        }

        
        /// <summary>
        /// The runtime still terminates the process after this handler returns, so this only shows
        /// the message.
        /// </summary>
        private static void ErrorHandlerDomain(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            MessageBox.Show("Çalışma Sırasında Beklenmedik Hata Oluştu.\nDetay : " + e.ToString(), "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        // Handle the Thread Exception.
        private static void ErrorHandlerUIThread(object sender, ThreadExceptionEventArgs args)
        {
            // In CatchException mode the application keeps running after this message.
            Exception e = args.Exception;
            MessageBox.Show("Çalışma Sırasında Beklenmedik Hata Oluştu.\nDetay : " + e.ToString(), "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
