/*
 * Runs a dialog where the user picks a CSV or XML file, a file type and an SGR version, then
 * passes them to Validar.GoValida along with the form itself, a report table and a list of Rubrica
 * objects. On Load, the version combo is filled from SGRVersoes.xml and the type combo from the
 * Description attributes of TipoFicheiro. Any caller that holds the form can drive the progress
 * bar, the log box and the verdict label through UpdateProgress, UpdateLog and UpdateStatus.
 * Buttons are enabled in sequence: validate once the chosen file exists, save the report after a
 * run, and export only after UpdateStatus reports zero errors; changing either combo disables both
 * export buttons again.
 */
#region Using Directives

using DalreVan.Properties;
using SimpleLogger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

#endregion Using Directives

namespace DalreVan
{
    public class FrmValidaFile : Form
    {

        #region Public Constructors

        /// <summary>
        /// InitializeComponent must run first because it creates the buttons and the icon
        /// assignment below replaces the one it loads from resources; the export button starts
        /// disabled until UpdateStatus enables it.
        /// </summary>
        public FrmValidaFile()
        {
            InitializeComponent();
            Icon = Resources.IPfavicon;
            button_valida_file.Enabled = false;
            button_abre_file.Enabled = true;
            button_exporta_relatorio_validacao.Enabled = false;
            button_exporta_file_valido.Enabled = false;
        }

        #endregion Public Constructors

        #region Private Methods

        private void FrmValidaFile_Load(object sender, EventArgs e)
        {
            button_valida_file.Enabled = false;

            try
            {
                DataSet dsSGR = new DataSet();

                // CreateDirectory does nothing if the folder exists. A missing SGRVersoes.xml
                // makes ReadAllBytes throw FileNotFoundException, which is shown as the configuration
                // message below. The file is read as bytes because ReadXml(string) takes the path as
                // a URI, which under Mono names another file for a path that starts with c:\.
                string SRC_DIR = @"c:\DalreVan\STORE";
                Directory.CreateDirectory(SRC_DIR);

                var fileInStore = Path.Combine(SRC_DIR, "SGRVersoes.xml");

                dsSGR.ReadXml(new MemoryStream(File.ReadAllBytes(fileInStore)));

                // A placeholder row with CODVERSA "-1" is inserted at index 0 so it becomes the
                // first, default choice; button_valida_file_Click refuses to run while "-1" is
                // selected. Its NUMVERSA is null, and string concatenation treats null as empty,
                // so its text is just the spaces and the prompt.
                DataRow novalinha = dsSGR.Tables["DataTableSGRVersao"].NewRow();
                novalinha["CODVERSA"] = "-1";
                novalinha["OBSERVAC"] = " Escolha um ...";

                dsSGR.Tables["DataTableSGRVersao"].Rows.InsertAt(novalinha, 0);

                var AddDescricaoVersao = dsSGR.Tables["DataTableSGRVersao"].AsEnumerable().Select(n =>
                                  new
                                  {
                                      texto = n.Field<string>("NUMVERSA") + " " + n.Field<string>("OBSERVAC"),
                                      CODVERSA = n.Field<string>("CODVERSA")
                                  });

                comboBox_SGR.DisplayMember = "TEXTO";
                comboBox_SGR.ValueMember = "CODVERSA";
                // Assigning DataSource selects the first item, the placeholder, which raises
                // comboBox_SGR_SelectedIndexChanged and copies "-1" into lbl_SGR.
                comboBox_SGR.DataSource = AddDescricaoVersao.ToList();

                // Tipo de Ficheiros

                comboBox_Tipo.DataSource = Enum.GetValues(typeof(TipoFicheiro))
              .Cast<Enum>()
              .Select(value => new
              {
                  (Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute)) as DescriptionAttribute).Description,
                  value
              })
              .OrderBy(item => item.value)
              .ToList();

                // Each TipoFicheiro member's text comes from its DescriptionAttribute, and the
                // list is sorted by enum value; the selected value is the enum itself, which is
                // why the click handlers cast SelectedValue straight to TipoFicheiro.
                comboBox_Tipo.DisplayMember = "Description";
                comboBox_Tipo.ValueMember = "value";
            }
            catch (FileNotFoundException)
            {
                SimpleLog.Error("Ficheiros de configuração não encontrados, Actualize informação IP", true);
                MessageBox.Show("Ficheiros de configuração não encontrados, Actualize informação IP");
            }
            catch (Exception ex)
            {
                // Any other failure, such as the XML lacking a DataTableSGRVersao table (the
                // indexer then yields null and NewRow throws), is logged and shown, leaving the
                // combos unbound.
                SimpleLog.Error(ex.Message, true);
                MessageBox.Show(ex.Message);
            }
        }

        public void UpdateProgress(int valor)
        {
            // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, which
            // are 0..100 as set here.
            progressBar1.Value = valor;
        }

        public void UpdateLog(string valor)
        {
            // Replaces the whole log text rather than appending, so each call must pass the full
            // report.
            text_LOG.Text = valor;
        }

        /// <summary>
        /// The only place that enables the export of valid documents, so a run that never calls
        /// this leaves export disabled.
        /// </summary>
        public void UpdateStatus(int numErros)
        {
            if (numErros > 0)
            {
                lbl_Resultado.Text = "Ficheiro inválido";
                lbl_Resultado.ForeColor = Color.Red;
                button_exporta_file_valido.Enabled = false;
            }
            else
            {
                lbl_Resultado.Text = "Ficheiro é válido";
                lbl_Resultado.ForeColor = Color.Green;

                button_exporta_file_valido.Enabled = true;
            }
        }

        private void button_valida_file_Click(object sender, EventArgs e)
        {
            // The null test comes before the cast because unboxing a null SelectedValue to
            // TipoFicheiro would throw; || short-circuits so the cast is reached only for a
            // non-null value.
            if ((lbl_ficheiro_a_validar.Text.Trim() == "") ||
                 (comboBox_Tipo.SelectedValue == null) || ((TipoFicheiro)comboBox_Tipo.SelectedValue == TipoFicheiro.Selecione)
                || ((string)comboBox_SGR.SelectedValue == "-1"))
            {
                MessageBox.Show("Deve selecionar ficheiro, escolher Tipo e Versão do SGR", "Informação incompleta", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            // Pumps pending messages so the wait cursor and the cleared state can paint before
            // GoValida runs on the UI thread.
            Application.DoEvents();

            lbl_Resultado.Text = "Validação em curso ...";

            text_LOG.Text = "";
            button_exporta_file_valido.Enabled = false;
            button_exporta_relatorio_validacao.Enabled = false;

            dt.Clear();
            // The table is replaced with a new instance on each run, while objList below is
            // cleared in place, so FrmExporta later receives the same list object that GoValida
            // filled.
            dt = new DataTable("RUBRICA");

            objList.Clear();

            //corre a validação

            call.GoValida(lbl_ficheiro_a_validar.Text,
                            lbl_SGR.Text,
                            this,
                            dt, //DataTable para o relatorio
                            objList,
                            comboBox_SGR.Text,
                            (TipoFicheiro)comboBox_Tipo.SelectedValue
                            );
            // Enabled once GoValida returns, whatever the number of errors.
            button_exporta_relatorio_validacao.Enabled = true;
        }
        private static readonly char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
        /// <summary>
        /// Wired to button_exporta_relatorio_validacao; it saves whatever text_LOG shows at the
        /// time of the click.
        /// </summary>
        private void button_copiar_Click(object sender, EventArgs e)
        {
            try
            {
                //copia para pasta OUTPUT

                string OUTPUT_DIR = @"c:\DalreVan\OUTPUT";
                Directory.CreateDirectory(OUTPUT_DIR);

                string sFicheiroSaida = "relatorio_erros.txt";
                // Path.Combine returns its second argument when that is rooted, so BaseDirectory
                // is ignored and the report always lands in
                // c:\DalreVan\OUTPUT\relatorio_erros.txt, overwriting the previous one.
                string filePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(OUTPUT_DIR, sFicheiroSaida));
                System.IO.File.WriteAllText(filePath, text_LOG.Text);

                try
                {
                    Application.DoEvents(); //refasher apps, por o explorer no lugar dela
                    // Opens the output folder, waits one second with the UI blocked, then opens
                    // the report in Notepad; launch failures are swallowed so the report still
                    // counts as saved.
                    Process.Start("explorer.exe", OUTPUT_DIR);
                    Application.DoEvents(); //refasher apps, por o explorer no lugar dela
                    Thread.Sleep(1000);
                    Process.Start("notepad.exe", OUTPUT_DIR + @"\" + sFicheiroSaida);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void button_abre_file_Click(object sender, EventArgs e)
        {
            button_exporta_file_valido.Enabled = false;
            button_exporta_relatorio_validacao.Enabled = false;

            OpenFileDialog fileDlg = new OpenFileDialog();

            //definir filtro do tipo de ficheiros
            fileDlg.Title = "Abre Ficheiro CSV/XML";
            fileDlg.Filter = "Ficheiros CSV|*.csv|Ficheiros XML|*.xml";

            fileDlg.InitialDirectory = @"c:\DalreVan\INPUT";

            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The dialog filter already limits the extensions; if this test fails, the
                    // label keeps the previously chosen path.
                    if (fileDlg.FileName.ToLower().EndsWith("csv") || fileDlg.FileName.ToLower().EndsWith("xml"))
                    {
                        lbl_ficheiro_a_validar.Text = fileDlg.FileName;
                    }
                }
                catch (Exception ex)
                {
                    SimpleLog.Error(ex.Message, true);
                    MessageBox.Show("Erro: Não foi possivel abrir o ficheiro. " + ex.Message);
                }
            }
            fileDlg.Dispose();

            // Checked even after a cancelled dialog, so a previously chosen file that still exists
            // keeps the button enabled; the initial "..." text names no file.
            if (File.Exists(lbl_ficheiro_a_validar.Text))
            {
                button_valida_file.Enabled = true;
            }
        }

        /// <summary>
        /// Permite exportar os documento que foram validados com sucesso
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_exporta_file_valido_Click(object sender, EventArgs e)
        {
            FrmExporta frmexporta = new FrmExporta();

            frmexporta.SetTipoFicheiro((TipoFicheiro)comboBox_Tipo.SelectedValue);
            // Passes the list filled by the last validation run, so exporting before a new run
            // reuses earlier results.
            frmexporta.SetListaRubricas(objList);
            frmexporta.ShowDialog(this);
            frmexporta.Dispose();
        }

        private void comboBox_SGR_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmbBoxSGR = (ComboBox)sender;
            string sSGRcode = (string)cmbBoxSGR.SelectedValue;
            // The hidden label holds the version code passed to GoValida, while the combo's
            // visible text is passed separately.
            lbl_SGR.Text = sSGRcode;

            // A new version invalidates earlier results, so both export buttons wait for a fresh
            // validation.
            button_exporta_file_valido.Enabled = false;
            button_exporta_relatorio_validacao.Enabled = false;
        }

        private void comboBox_Tipo_SelectedIndexChanged(object sender, EventArgs e)
        {
            button_exporta_file_valido.Enabled = false;
            button_exporta_relatorio_validacao.Enabled = false;
        }

        #endregion Private Methods

        #region Private Fields

        private TextBox text_LOG;
        private Button button_valida_file;
        private OpenFileDialog openFileDialog1;
        private Label lbl_ficheiro_a_validar;
        private Label lbl_SGR;
        private ProgressBar progressBar1;
        private Label label1;
        private Label lbl_Resultado;
        private Label label2;
        private Button button_exporta_relatorio_validacao;
        private Button button_abre_file;
        private ComboBox comboBox_SGR;
        private Button button_exporta_file_valido;
        private ComboBox comboBox_Tipo;
        private Label label3;
        /// <summary>
        /// A single Validar instance is reused for every validation run of this form.
        /// </summary>
        private Validar call = new Validar();
        private DataTable dt = new DataTable("RUBRICA");
        /// <summary>
        /// Shared with GoValida, which fills it, and with FrmExporta, which receives it on export.
        /// </summary>
        private List<Rubrica> objList = new List<Rubrica>();

        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion Private Fields

        #region Protected Methods

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Builds the layout and wires the event handlers; Load later replaces the designer's
        /// DisplayMember on comboBox_SGR and the "escolha" item on comboBox_Tipo when it binds
        /// their data sources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmValidaFile));
            this.text_LOG = new System.Windows.Forms.TextBox();
            this.button_valida_file = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lbl_ficheiro_a_validar = new System.Windows.Forms.Label();
            this.lbl_SGR = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_Resultado = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button_exporta_relatorio_validacao = new System.Windows.Forms.Button();
            this.button_abre_file = new System.Windows.Forms.Button();
            this.comboBox_SGR = new System.Windows.Forms.ComboBox();
            this.button_exporta_file_valido = new System.Windows.Forms.Button();
            this.comboBox_Tipo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // text_LOG
            // 
            this.text_LOG.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text_LOG.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.text_LOG.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.text_LOG.Location = new System.Drawing.Point(12, 130);
            this.text_LOG.Multiline = true;
            this.text_LOG.Name = "text_LOG";
            this.text_LOG.ReadOnly = true;
            this.text_LOG.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.text_LOG.Size = new System.Drawing.Size(1036, 509);
            this.text_LOG.TabIndex = 0;
            this.text_LOG.WordWrap = false;
            // 
            // button_valida_file
            // 
            this.button_valida_file.Location = new System.Drawing.Point(589, 42);
            this.button_valida_file.Name = "button_valida_file";
            this.button_valida_file.Size = new System.Drawing.Size(138, 23);
            this.button_valida_file.TabIndex = 1;
            this.button_valida_file.Text = "Validar Ficheiro";
            this.button_valida_file.UseVisualStyleBackColor = true;
            this.button_valida_file.Click += new System.EventHandler(this.button_valida_file_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // lbl_ficheiro_a_validar
            // 
            this.lbl_ficheiro_a_validar.AutoSize = true;
            this.lbl_ficheiro_a_validar.Location = new System.Drawing.Point(22, 42);
            this.lbl_ficheiro_a_validar.Name = "lbl_ficheiro_a_validar";
            this.lbl_ficheiro_a_validar.Size = new System.Drawing.Size(16, 13);
            this.lbl_ficheiro_a_validar.TabIndex = 2;
            this.lbl_ficheiro_a_validar.Text = "...";
            // 
            // lbl_SGR
            // 
            this.lbl_SGR.AutoSize = true;
            this.lbl_SGR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SGR.Location = new System.Drawing.Point(804, 7);
            this.lbl_SGR.Name = "lbl_SGR";
            this.lbl_SGR.Size = new System.Drawing.Size(0, 13);
            this.lbl_SGR.TabIndex = 3;
            this.lbl_SGR.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 71);
            this.progressBar1.MinimumSize = new System.Drawing.Size(600, 0);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(1036, 29);
            this.progressBar1.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(460, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Ficheiro selecionado:";
            this.label1.Visible = false;
            // 
            // lbl_Resultado
            // 
            this.lbl_Resultado.AutoSize = true;
            this.lbl_Resultado.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Resultado.Location = new System.Drawing.Point(12, 103);
            this.lbl_Resultado.Name = "lbl_Resultado";
            this.lbl_Resultado.Size = new System.Drawing.Size(16, 24);
            this.lbl_Resultado.TabIndex = 6;
            this.lbl_Resultado.Text = ".";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(586, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "SGR a utilizar:";
            // 
            // button_exporta_relatorio_validacao
            // 
            this.button_exporta_relatorio_validacao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_exporta_relatorio_validacao.Location = new System.Drawing.Point(733, 42);
            this.button_exporta_relatorio_validacao.Name = "button_exporta_relatorio_validacao";
            this.button_exporta_relatorio_validacao.Size = new System.Drawing.Size(158, 23);
            this.button_exporta_relatorio_validacao.TabIndex = 8;
            this.button_exporta_relatorio_validacao.Text = "Guarda resultados validação";
            this.button_exporta_relatorio_validacao.UseVisualStyleBackColor = true;
            this.button_exporta_relatorio_validacao.Click += new System.EventHandler(this.button_copiar_Click);
            // 
            // button_abre_file
            // 
            this.button_abre_file.Location = new System.Drawing.Point(16, 12);
            this.button_abre_file.Name = "button_abre_file";
            this.button_abre_file.Size = new System.Drawing.Size(108, 23);
            this.button_abre_file.TabIndex = 9;
            this.button_abre_file.Text = "Selecionar ficheiro";
            this.button_abre_file.UseVisualStyleBackColor = true;
            this.button_abre_file.Click += new System.EventHandler(this.button_abre_file_Click);
            // 
            // comboBox_SGR
            // 
            this.comboBox_SGR.DisplayMember = "CODVERSA";
            this.comboBox_SGR.FormattingEnabled = true;
            this.comboBox_SGR.Location = new System.Drawing.Point(666, 15);
            this.comboBox_SGR.Name = "comboBox_SGR";
            this.comboBox_SGR.Size = new System.Drawing.Size(382, 21);
            this.comboBox_SGR.TabIndex = 10;
            this.comboBox_SGR.ValueMember = "CODVERSA";
            this.comboBox_SGR.SelectedIndexChanged += new System.EventHandler(this.comboBox_SGR_SelectedIndexChanged);
            // 
            // button_exporta_file_valido
            // 
            this.button_exporta_file_valido.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_exporta_file_valido.Enabled = false;
            this.button_exporta_file_valido.Location = new System.Drawing.Point(897, 42);
            this.button_exporta_file_valido.Name = "button_exporta_file_valido";
            this.button_exporta_file_valido.Size = new System.Drawing.Size(151, 23);
            this.button_exporta_file_valido.TabIndex = 11;
            this.button_exporta_file_valido.Text = "Exporta Documentos Válidos";
            this.button_exporta_file_valido.UseVisualStyleBackColor = true;
            this.button_exporta_file_valido.Click += new System.EventHandler(this.button_exporta_file_valido_Click);
            // 
            // comboBox_Tipo
            // 
            this.comboBox_Tipo.FormattingEnabled = true;
            this.comboBox_Tipo.Items.AddRange(new object[] {
            "escolha"});
            this.comboBox_Tipo.Location = new System.Drawing.Point(235, 15);
            this.comboBox_Tipo.Name = "comboBox_Tipo";
            this.comboBox_Tipo.Size = new System.Drawing.Size(332, 21);
            this.comboBox_Tipo.TabIndex = 12;
            this.comboBox_Tipo.SelectedIndexChanged += new System.EventHandler(this.comboBox_Tipo_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(146, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Tipo de ficheiro:";
            // 
            // FrmValidaFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(1060, 651);
            this.Controls.Add(this.comboBox_Tipo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button_exporta_file_valido);
            this.Controls.Add(this.comboBox_SGR);
            this.Controls.Add(this.button_abre_file);
            this.Controls.Add(this.button_exporta_relatorio_validacao);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbl_Resultado);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lbl_SGR);
            this.Controls.Add(this.lbl_ficheiro_a_validar);
            this.Controls.Add(this.button_valida_file);
            this.Controls.Add(this.text_LOG);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1076, 690);
            this.Name = "FrmValidaFile";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Validação de Ficheiro";
            this.Load += new System.EventHandler(this.FrmValidaFile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Private Methods
    }
}
