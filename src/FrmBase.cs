/*
 * Runs a desktop form that starts by showing the assembly version and a build time worked out from
 * it, then, only when an internet connection is found, asks the web service for the app's settings
 * to warn about a newer release and checks the cached definition files under the store folder.
 * Those checks decide whether the validation button starts enabled. The get-data button opens a
 * modal dialog and enables validation only if that dialog reports a current cache; the validate
 * button opens the file validation dialog. On several paths the form sets AppCanGoActive to false,
 * and it never sets it to true itself.
 */
using DalreVan.ServiceReference1;
using SimpleLogger;
using System;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;

namespace DalreVan
{
    public partial class FrmBase : Form
    {
        /// <summary>
        /// Age limit in days for the cached files: a file last written 31 days ago gives TotalDays
        /// 31, which is over 30 and flags a reload, while one written exactly 30.0 days ago does
        /// not.
        /// </summary>
        private int dias_validade_ficheiros = 30;
        /// <summary>
        /// Becomes true only when the settings call returns at least one row; the SGR list is
        /// downloaded again at load only while it is true.
        /// </summary>
        private bool acesso_ws = false;
        public bool AppCanGoActive { get; set; }

        /// <summary>
        /// The icon is set after InitializeComponent so that it replaces the one the designer loads
        /// from resources.
        /// </summary>
        public FrmBase()
        {
            InitializeComponent();
            this.Icon = Properties.Resources.IPfavicon;

        }

        /// <summary>
        /// The wait cursor is set and DoEvents is run so the cursor change shows before the modal
        /// dialog blocks this thread.
        /// </summary>
        private void button_get_dados_Click(object sender, EventArgs e)
        {
            FrmDadosIP f = new FrmDadosIP();

            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();
            f.ShowDialog(this);

            // Validation stays enabled only while the dialog reports its cache as current, so a
            // failed or cancelled refresh turns it off again.
            if (f.CacheActual)
            {
                this.button_validar.Enabled = true;
            }
            else
            {
                this.button_validar.Enabled = false;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once its result has been read.
            f.Dispose();
        }

        private void button_validar_Click(object sender, EventArgs e)
        {
            // Opened without an owner, unlike the data dialog, and disposed after it closes for
            // the same reason.
            FrmValidaFile frm = new FrmValidaFile();
            frm.ShowDialog();
            frm.Dispose();
            
           
        }

        private void FrmBase_Load(object sender, EventArgs e)
        {
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;

            DateTime dt;
            String strVersion;
            // The build number counts days from this fixed start and the revision counts
            // two-second steps. For example, Build 10 and Revision 30 give ten days later plus 60
            // seconds.
            DateTime start = new DateTime(2000, 1, 1);
            start = start.AddDays(ver.Build);
            dt = start.AddSeconds(ver.Revision * 2);
            strVersion = String.Format("{0} ({1})", ver, dt);
            lbl_versao.Text = "Versão: " + strVersion;

            
            Application.DoEvents();

            SimpleLog.Info("App Start Mode=Debug", true);

            if (Utilidades.CheckForInternetConnection())
            {
                SimpleLog.Info("Net available.", true);
                HelpCall_WebService hp = new HelpCall_WebService();
                LocalDataClient service1Client = hp.Instancia_servico();
                try
                {
                    // The first row is the only one read: column 1 holds the server's version and
                    // column 3 the text shown on the upgrade link.
                    DataTable appconfig = service1Client.GetAppLocal("YOUR_APP_KEY").AppLocalTable;
                    if(appconfig.Rows.Count>0)
                    {
                        acesso_ws = true;
                        SimpleLog.Info("App version update check.", true);
                        String app_version = appconfig.Rows[0].ItemArray[1].ToString();
                        // Both sides are compared as "Major.Minor" versions, part by part. For
                        // example, a server "2.10" is greater than 2.9, so the warning appears.
                        if (new Version(app_version) > new Version(ver.Major, ver.Minor))
                        {
                            if (appconfig.Rows[0].ItemArray[3].ToString() != "")
                            {
                                this.linkLabel_upgrade.Visible = true;
                                this.linkLabel_upgrade.Text = appconfig.Rows[0].ItemArray[3].ToString();
                            }
                            this.AppCanGoActive = false;    
                            SimpleLog.Info("App new version found.", true);
                            MessageBox.Show("Existe uma nova versão desta aplicação " + app_version+ " deve proceder ao seu descarregamento e utilização.", "Versão atual: " + ver.Major.ToString()+"."+ver.Minor.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                  
                    // The client is closed only on success. Both failure paths call Abort instead,
                    // and a version string that cannot be parsed throws inside the try and lands
                    // in the general catch.
                    service1Client.Close();
                }
                catch (FaultException fe)
                {
                    SimpleLog.Error(fe.Message, true);
                    SimpleLog.Info("Não foi possivel verificar atualizações da aplicação.", true);
                    service1Client.Abort();
                    // Only a service fault clears the flag. The general catch leaves it as the try
                    // set it.
                    acesso_ws = false;
                    MessageBox.Show("Não foi possivel verificar atualizações da aplicação.", "Sem acesso ao Sistema IP", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    SimpleLog.Error(ex.Message, true);
                    service1Client.Abort();
                    MessageBox.Show("Não foi possivel verificar atualizações da aplicação.", "Sem acesso ao Sistema IP", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                //verifica se necessita de atualizar configura
                Boolean recarregar = false;
                DateTime dtNow = DateTime.Now;
                String mensagem_recarregar = "É recomendado que proceda à atualização dos seus ficheiros de configuração.";

                SimpleLog.Info("Check config files stored.", true);
                String resource = Path.Combine(@"c:\DalreVan\STORE", "SGRVersoes.xml");
                if (File.Exists(resource))
                {
                    DateTime fileCreation = File.GetLastWriteTime(resource);
                    if ((dtNow - fileCreation).TotalDays > dias_validade_ficheiros) // mais de 1 mes
                        recarregar = true;

                    // The first table's row count is kept so it can be compared after the SGR list
                    // has been downloaded again.
                    DataSet dtConfSGR = new DataSet();
                    // Read as bytes: ReadXml(string) takes the path as a URI, which under Mono
                    // names another file for a path that starts with c:\.
                    dtConfSGR.ReadXml(new MemoryStream(File.ReadAllBytes(resource)));
                    int tot_antes_sgr = dtConfSGR.Tables[0].Rows.Count;
                    if (acesso_ws)
                    {
                        HelpCall_WebService.DloadTodasVersoesSGR();
                        Application.DoEvents();

                        // Reset drops the old tables and schema, so the second read yields a fresh
                        // row count instead of merging into the first.
                        dtConfSGR.Reset();
                        dtConfSGR.ReadXml(new MemoryStream(File.ReadAllBytes(resource)));
                        // A reload is flagged only when the file read back has more rows than
                        // before. An equal or smaller count changes nothing.
                        if(dtConfSGR.Tables[0].Rows.Count > tot_antes_sgr)
                        {
                            recarregar = true;
                            mensagem_recarregar = "Existe uma nova versão do SGR deve proceder à atualização dos seus ficheiros de definições.";
                            SimpleLog.Info(mensagem_recarregar, true);
                        }
                    }
                        

                }
                else
                {
                    recarregar = true;
                    mensagem_recarregar = "Deve proceder à atualização dos seus ficheiros de definições.";
                    SimpleLog.Info(mensagem_recarregar, true);
                }

                // Each later check runs only while no earlier one has flagged a reload, so the
                // message shown is the one set by the first check that fired. A file that is only
                // too old keeps the default recommendation text.
                if (!recarregar)
                {
                    resource = Path.Combine(@"c:\DalreVan\STORE", "Unidades.xml");
                    if (File.Exists(resource))
                    {
                        DateTime fileCreation = File.GetLastWriteTime(resource);
                        if ((dtNow - fileCreation).TotalDays > dias_validade_ficheiros) // mais de 1 mes
                            recarregar = true;
                    }
                    else
                    {
                        recarregar = true;
                        mensagem_recarregar = "Deve proceder à atualização dos seus ficheiros de definições.";
                        SimpleLog.Info(mensagem_recarregar + " unidades", true);
                    }
                }

                if (!recarregar)
                {
                    resource = Path.Combine(@"c:\DalreVan\STORE", "PrazoGarantia.xml");
                    if (File.Exists(resource))
                    {
                        DateTime fileCreation = File.GetLastWriteTime(resource);
                        if ((dtNow - fileCreation).TotalDays > dias_validade_ficheiros) // mais de 1 mes
                            recarregar = true;
                    }
                    else
                    {
                        recarregar = true;
                        mensagem_recarregar = "Deve proceder à atualização dos seus ficheiros de definições.";
                        SimpleLog.Info(mensagem_recarregar + " Prazos", true);
                    }
                }

                if (!recarregar)
                {
                    // This folder is known to exist here, because reaching this point needs
                    // SGRVersoes.xml to be present in it. If no file matches the pattern, the loop
                    // does nothing and no reload is flagged.
                    resource = @"c:\DalreVan\STORE";
                    string[] Files = Directory.GetFiles(resource, "*_Rubricas.xml");
                    foreach (string F in Files)
                    {
                        DateTime fileCreation = File.GetLastWriteTime(F);
                        if ((dtNow - fileCreation).TotalDays > dias_validade_ficheiros) // mais de 1 mes
                            recarregar = true;
                    }
                }



                Application.DoEvents();
                // The validation button ends up enabled only when every check passed. Otherwise
                // the warning text from the first check that fired is shown.
                if (recarregar)
                {
                    this.AppCanGoActive = false;
                    this.button_validar.Enabled = false;
                    MessageBox.Show(mensagem_recarregar, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    SimpleLog.Info( "Reload recomendation: Yes", true);
                }
                else
                {
                    this.button_validar.Enabled = true;
                    SimpleLog.Info("Reload recomendation: No", true);
                }
            }
            else
            {
                // Without a connection, both buttons are turned off and nothing else is checked.
                Application.DoEvents();
                this.AppCanGoActive = false;
                this.button_get_dados.Enabled = false;
                this.button_validar.Enabled = false;
                SimpleLog.Info("Stopped - No net.", true);
                MessageBox.Show("Aplicação não pode prosseguir. Verifique a sua ligação à internet", "Conetividade à Internet não detectada", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void FrmBase_Activated(object sender, EventArgs e)
        {
        }
    }
}
