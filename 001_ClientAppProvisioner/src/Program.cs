using System;
using System.Windows.Forms;

namespace ClientAppProvisioner
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Shows an error to the user; the program goes on.
        /// </summary>
        public static void ShowApplicationException(Exception ex)
        {
            MessageBox.Show(ex.Message, "Client App Provisioner", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
