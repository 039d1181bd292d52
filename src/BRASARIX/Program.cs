using System;
using System.Windows.Forms;
using AppLib;
using StartupConfiguration;

namespace BRASARIX
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its dialogs.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Set first: the two StartupHelper calls read App.Config and the database file from
            // this folder.
            IngressLib.SystemSettings.StartupPath = Application.StartupPath;
            StartupHelper.InitializeVersionSettings();
            bool bDoesServerCS = false;
            StartupHelper.LoadDatabaseConfigFromServer(ref bDoesServerCS);

            using (wLogin frmLogin = new wLogin())
            {
                // Main ends when this dialog closes, so the program ends with it whatever the
                // result.
                frmLogin.ShowDialog();
            }
        }
    }
}
