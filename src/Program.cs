/*
 * Entry point: enables visual styles and the default text rendering, runs MainForm on an STA
 * thread, and shows the message of any exception that escapes it in an error box.
 */
using System;
using System.Windows.Forms;

namespace LTE_Bitstream_Verification
{
    static class Program
    {
        /// <summary>
        /// Hauptanwendungsmethode
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
            catch (Exception e)
            {
                MessageBox.Show("Unexpected Exception: \""+e.Message+"\"", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
