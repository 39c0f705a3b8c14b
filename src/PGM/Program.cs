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

namespace PGM.TELVITO_Programmer
{
    // Named by a using in Form_Main.Designer.cs; none of the code calls a type from it.
}
