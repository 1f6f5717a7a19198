using System;
using System.Windows.Forms;

namespace ServiceConfigurations
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // In silent mode the constructor configures and closes the form itself.
            Config config = new Config();
            if (!config.IsDisposed)
            {
                Application.Run(config);
            }
        }
    }
}
