/*
 * On load, it downloads the SGR versions, units and warranty periods, then each listed version's
 * catalogue, through HelpCall_WebService, and lists each table's row count in a read-only text
 * box. The first download that throws stops the sequence, and the error is logged, appended to the
 * box and shown in a message box. Files written before that failure stay in STORE, but CacheActual
 * stays false.
 */
using DalreVan.Properties;
using SimpleLogger;
using System;
using System.Data;
using System.Windows.Forms;

namespace DalreVan
{
    /// <summary>
    /// Fetches, when it loads, the SGR versions, units, warranty periods and every listed version's
    /// catalogue into STORE, shows what it fetched, and is closed by the user.
    /// </summary>
    public class FrmDadosIP : Form
    {
        private TextBox text_resultado;
        private Button button_fechar;

        /// <summary>
        /// True only when every file was written in this run.
        /// </summary>
        public bool CacheActual { get; private set; }

        public FrmDadosIP()
        {
            Icon = Resources.IPfavicon;
            InitializeComponent();
        }

        private void FrmDadosIP_Load(object sender, EventArgs e)
        {
            CacheActual = false;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The versions table is kept because its rows drive the catalogue downloads below.
                // For example, three version rows give three more DloadRubricas calls, each saved
                // as its own <CODVERSA>_Rubricas.xml.
                DataTable versoes = HelpCall_WebService.DloadTodasVersoesSGR();
                Regista("Versões do SGR", versoes);
                Regista("Unidades", HelpCall_WebService.DloadUnidades());
                Regista("Prazos de garantia", HelpCall_WebService.DloadPrazosGarantia());
                foreach (DataRow versao in versoes.Rows)
                {
                    string codversa = versao.Field<string>("CODVERSA");
                    Regista("Rubricas do SGR " + versao.Field<string>("NUMVERSA") + " (" + codversa + ")", HelpCall_WebService.DloadRubricas(codversa));
                }
                text_resultado.AppendText(Environment.NewLine + "Definições atualizadas.");
                SimpleLog.Info("Definições atualizadas.", true);
                CacheActual = true;
            }
            catch (Exception ex)
            {
                SimpleLog.Error(ex.Message, true);
                text_resultado.AppendText(Environment.NewLine + "Erro: " + ex.Message);
                MessageBox.Show("Não foi possivel obter as definições do Sistema IP. " + ex.Message, "Sem acesso ao Sistema IP", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The cursor is restored after both success and failure, because the catch handles the
            // exception and does not rethrow it.
            Cursor.Current = Cursors.Default;
        }

        private void Regista(string descricao, DataTable table)
        {
            // For example, this writes "Unidades: 12 registos" followed by a line break, so the
            // next entry starts on a fresh line.
            text_resultado.AppendText(descricao + ": " + table.Rows.Count + " registos" + Environment.NewLine);
        }

        private void InitializeComponent()
        {
            this.text_resultado = new System.Windows.Forms.TextBox();
            this.button_fechar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // text_resultado
            // 
            this.text_resultado.Location = new System.Drawing.Point(12, 12);
            this.text_resultado.Multiline = true;
            this.text_resultado.Name = "text_resultado";
            this.text_resultado.ReadOnly = true;
            this.text_resultado.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.text_resultado.Size = new System.Drawing.Size(460, 200);
            this.text_resultado.TabIndex = 0;
            // 
            // button_fechar
            // 
            this.button_fechar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_fechar.Location = new System.Drawing.Point(382, 222);
            this.button_fechar.Name = "button_fechar";
            this.button_fechar.Size = new System.Drawing.Size(90, 23);
            this.button_fechar.TabIndex = 1;
            this.button_fechar.Text = "Fechar";
            this.button_fechar.UseVisualStyleBackColor = true;
            // 
            // FrmDadosIP
            // 
            this.AcceptButton = this.button_fechar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 257);
            this.Controls.Add(this.button_fechar);
            this.Controls.Add(this.text_resultado);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDadosIP";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Obter SGR e atualizar definições (IP)";
            this.Load += new System.EventHandler(this.FrmDadosIP_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
