namespace DalreVan
{
    partial class FrmExporta
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmExporta));
            this.button1 = new System.Windows.Forms.Button();
            this.text_concurso_ref = new System.Windows.Forms.TextBox();
            this.text_concurso_designa = new System.Windows.Forms.TextBox();
            this.text_concorrente = new System.Windows.Forms.TextBox();
            this.lbl_num_concurso = new System.Windows.Forms.Label();
            this.lbl_desg_concurso = new System.Windows.Forms.Label();
            this.lbl_concorrente = new System.Windows.Forms.Label();
            this.text_tipo_ficheiro_sigla = new System.Windows.Forms.TextBox();
            this.text_tipo_ficheiro_designa = new System.Windows.Forms.TextBox();
            this.text_concurso_safe = new System.Windows.Forms.TextBox();
            this.RUBRICA_REPORTBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.RUBRICAS_REPORT = new RUBRICAS_REPORT();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.RUBRICA_REPORTBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RUBRICAS_REPORT)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(655, 242);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Exportar";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // text_concurso_ref
            // 
            this.text_concurso_ref.Location = new System.Drawing.Point(180, 73);
            this.text_concurso_ref.Name = "text_concurso_ref";
            this.text_concurso_ref.Size = new System.Drawing.Size(163, 20);
            this.text_concurso_ref.TabIndex = 1;
            this.text_concurso_ref.TextChanged += new System.EventHandler(this.text_concurso_ref_TextChanged);
            // 
            // text_concurso_designa
            // 
            this.text_concurso_designa.Location = new System.Drawing.Point(180, 110);
            this.text_concurso_designa.Multiline = true;
            this.text_concurso_designa.Name = "text_concurso_designa";
            this.text_concurso_designa.Size = new System.Drawing.Size(565, 52);
            this.text_concurso_designa.TabIndex = 2;
            // 
            // text_concorrente
            // 
            this.text_concorrente.Location = new System.Drawing.Point(180, 177);
            this.text_concorrente.Multiline = true;
            this.text_concorrente.Name = "text_concorrente";
            this.text_concorrente.Size = new System.Drawing.Size(565, 40);
            this.text_concorrente.TabIndex = 3;
            // 
            // lbl_num_concurso
            // 
            this.lbl_num_concurso.AutoSize = true;
            this.lbl_num_concurso.Location = new System.Drawing.Point(55, 73);
            this.lbl_num_concurso.Name = "lbl_num_concurso";
            this.lbl_num_concurso.Size = new System.Drawing.Size(92, 13);
            this.lbl_num_concurso.TabIndex = 4;
            this.lbl_num_concurso.Text = "Número Concurso";
            // 
            // lbl_desg_concurso
            // 
            this.lbl_desg_concurso.AutoSize = true;
            this.lbl_desg_concurso.Location = new System.Drawing.Point(55, 110);
            this.lbl_desg_concurso.Name = "lbl_desg_concurso";
            this.lbl_desg_concurso.Size = new System.Drawing.Size(112, 13);
            this.lbl_desg_concurso.TabIndex = 5;
            this.lbl_desg_concurso.Text = "Designação Concurso";
            // 
            // lbl_concorrente
            // 
            this.lbl_concorrente.AutoSize = true;
            this.lbl_concorrente.Location = new System.Drawing.Point(55, 177);
            this.lbl_concorrente.Name = "lbl_concorrente";
            this.lbl_concorrente.Size = new System.Drawing.Size(65, 13);
            this.lbl_concorrente.TabIndex = 6;
            this.lbl_concorrente.Text = "Concorrente";
            // 
            // text_tipo_ficheiro_sigla
            // 
            this.text_tipo_ficheiro_sigla.BackColor = System.Drawing.SystemColors.ControlLight;
            this.text_tipo_ficheiro_sigla.Location = new System.Drawing.Point(180, 47);
            this.text_tipo_ficheiro_sigla.Name = "text_tipo_ficheiro_sigla";
            this.text_tipo_ficheiro_sigla.ReadOnly = true;
            this.text_tipo_ficheiro_sigla.Size = new System.Drawing.Size(109, 20);
            this.text_tipo_ficheiro_sigla.TabIndex = 7;
            this.text_tipo_ficheiro_sigla.Visible = false;
            // 
            // text_tipo_ficheiro_designa
            // 
            this.text_tipo_ficheiro_designa.BackColor = System.Drawing.SystemColors.ControlLight;
            this.text_tipo_ficheiro_designa.Location = new System.Drawing.Point(180, 22);
            this.text_tipo_ficheiro_designa.Name = "text_tipo_ficheiro_designa";
            this.text_tipo_ficheiro_designa.ReadOnly = true;
            this.text_tipo_ficheiro_designa.Size = new System.Drawing.Size(565, 20);
            this.text_tipo_ficheiro_designa.TabIndex = 8;
            // 
            // text_concurso_safe
            // 
            this.text_concurso_safe.BackColor = System.Drawing.Color.Red;
            this.text_concurso_safe.Location = new System.Drawing.Point(371, 73);
            this.text_concurso_safe.Name = "text_concurso_safe";
            this.text_concurso_safe.Size = new System.Drawing.Size(163, 20);
            this.text_concurso_safe.TabIndex = 9;
            this.text_concurso_safe.Visible = false;
            // 
            // RUBRICA_REPORTBindingSource
            // 
            this.RUBRICA_REPORTBindingSource.DataMember = "RUBRICA_REPORT";
            this.RUBRICA_REPORTBindingSource.DataSource = this.RUBRICAS_REPORT;
            // 
            // RUBRICAS_REPORT
            // 
            this.RUBRICAS_REPORT.DataSetName = "RUBRICAS_REPORT";
            this.RUBRICAS_REPORT.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // reportViewer1
            // 
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "DalreVan.ListaRubricas.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(180, 223);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ServerReport.BearerToken = null;
            this.reportViewer1.Size = new System.Drawing.Size(396, 64);
            this.reportViewer1.TabIndex = 10;
            this.reportViewer1.Visible = false;
            this.reportViewer1.ZoomPercent = 80;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Tipo";
            // 
            // FrmExporta
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(800, 293);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.reportViewer1);
            this.Controls.Add(this.text_concurso_safe);
            this.Controls.Add(this.text_tipo_ficheiro_designa);
            this.Controls.Add(this.text_tipo_ficheiro_sigla);
            this.Controls.Add(this.lbl_concorrente);
            this.Controls.Add(this.lbl_desg_concurso);
            this.Controls.Add(this.lbl_num_concurso);
            this.Controls.Add(this.text_concorrente);
            this.Controls.Add(this.text_concurso_designa);
            this.Controls.Add(this.text_concurso_ref);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmExporta";
            this.Opacity = 0.98D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Exportação de Ficheiro válido";
            this.Load += new System.EventHandler(this.FrmExporta_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RUBRICA_REPORTBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RUBRICAS_REPORT)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox text_concurso_ref;
        private System.Windows.Forms.TextBox text_concurso_designa;
        private System.Windows.Forms.TextBox text_concorrente;
        private System.Windows.Forms.Label lbl_num_concurso;
        private System.Windows.Forms.Label lbl_desg_concurso;
        private System.Windows.Forms.Label lbl_concorrente;
        private System.Windows.Forms.TextBox text_tipo_ficheiro_sigla;
        private System.Windows.Forms.TextBox text_tipo_ficheiro_designa;
        private System.Windows.Forms.TextBox text_concurso_safe;
        private System.Windows.Forms.BindingSource RUBRICA_REPORTBindingSource;
        private RUBRICAS_REPORT RUBRICAS_REPORT;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.Label label1;
    }
}
