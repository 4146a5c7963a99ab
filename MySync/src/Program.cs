using System;
using System.Windows.Forms;

namespace MySync
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Like .NET's default, report an exception that no handler takes and go on; Mono would end the program.
            Application.ThreadException += (sender, e) => Console.WriteLine(e.Exception);
            Application.Run(new Form1());
        }
    }
}
