using System;
using System.Configuration;
using System.Windows.Forms;

namespace ShelvesManager
{
    static class Program
    {
        /// <summary>
        /// Runs the report window for the shop named by the first argument, or by the config's
        /// ShopName.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new FrmReport(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["ShopName"]));
        }
    }
}
