/*
 * Runs Form1 as the main window, and shows the message of any exception that escapes
 * Application.Run in a message box before the program ends.
 */
using System;
using System.Windows.Forms;

namespace LANTALIO
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                Application.Run(new Form1());

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
