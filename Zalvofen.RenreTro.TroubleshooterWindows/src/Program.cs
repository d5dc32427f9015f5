/*
 * Entry point that enables visual styles and runs frmMain on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace Zalvofen.RenreTro.TroubleshooterWindows
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new frmMain());
        }
    }
}
