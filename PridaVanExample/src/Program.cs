using System;
using System.Windows.Forms;

namespace Telsadex.PridaVanExample
{
    /// <summary>
    /// Starts the example application with its main form.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
