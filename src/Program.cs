/*
 * Creates the four working folders under c:\DalreVan at start-up. Directory.CreateDirectory leaves
 * an existing folder as it is. It then points SimpleLogger at the LOG folder and runs FrmBase as
 * the main form. The folders are created before the forms open, so FrmExporta can delete from and
 * write to OUTPUT.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DalreVan
{
    static class Program
    {
        public const string app_folder_store = "c:\\DalreVan\\STORE";
        public const string app_folder_input = "c:\\DalreVan\\INPUT";
        /// <summary>
        /// FrmExporta uses this path again as a literal, so the two must be changed together.
        /// </summary>
        public const string app_folder_output = "c:\\DalreVan\\OUTPUT";
        public const string app_folder_log = "c:\\DalreVan\\LOG";

        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            Directory.CreateDirectory(app_folder_store);
            Directory.CreateDirectory(app_folder_input);
            Directory.CreateDirectory(app_folder_output);
            Directory.CreateDirectory(app_folder_log);

            SimpleLogger.SimpleLog.SetLogDir(app_folder_log, true);

            Application.Run(new FrmBase());

        }
    }
}
