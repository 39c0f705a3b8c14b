using System;
using System.Windows.Forms;

namespace PGM
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form_Main());
        }
    }
}
