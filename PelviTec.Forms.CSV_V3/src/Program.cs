/*
 * Starts the Windows Forms app, loading the YAML configuration before the main form is created and
 * run.
 */
using System;
using System.Windows.Forms;

namespace PelviTec.Forms.CSV_V3
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Inicial.Setup.iniciarConfiguration();
            Application.Run(new FormMain());
        }
    }
}
