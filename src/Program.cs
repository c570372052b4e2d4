/*
 * Entry point; runs the main form on an STA thread, as Windows Forms requires, until the form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Obsalin
{
    static class Program
    {
        [STAThread]
        internal static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FrmZalbeTix());
        }
    }
}
