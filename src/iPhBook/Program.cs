/*
 * Starts the program on an STA thread, with Form1 as the main window.
 */
using System;
using System.Windows.Forms;

namespace iPhBook
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
