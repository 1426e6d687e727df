namespace DalreVan
{
    partial class FrmBase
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBase));
            this.button_get_dados = new System.Windows.Forms.Button();
            this.button_validar = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.textBox_nota_explicativa = new System.Windows.Forms.TextBox();
            this.linkLabel_upgrade = new System.Windows.Forms.LinkLabel();
            this.lbl_versao = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_get_dados
            // 
            this.button_get_dados.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button_get_dados.BackColor = System.Drawing.SystemColors.Control;
            this.button_get_dados.Location = new System.Drawing.Point(572, 320);
            this.button_get_dados.Name = "button_get_dados";
            this.button_get_dados.Size = new System.Drawing.Size(190, 23);
            this.button_get_dados.TabIndex = 0;
            this.button_get_dados.Text = "Obter SGR e atualizar definições (IP)";
            this.button_get_dados.UseVisualStyleBackColor = false;
            this.button_get_dados.Click += new System.EventHandler(this.button_get_dados_Click);
            // 
            // button_validar
            // 
            this.button_validar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button_validar.BackColor = System.Drawing.SystemColors.Control;
            this.button_validar.Enabled = false;
            this.button_validar.Location = new System.Drawing.Point(572, 349);
            this.button_validar.Name = "button_validar";
            this.button_validar.Size = new System.Drawing.Size(190, 23);
            this.button_validar.TabIndex = 1;
            this.button_validar.Text = "Validar Ficheiros";
            this.button_validar.UseVisualStyleBackColor = false;
            this.button_validar.Click += new System.EventHandler(this.button_validar_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // textBox_nota_explicativa
            // 
            this.textBox_nota_explicativa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_nota_explicativa.BackColor = System.Drawing.SystemColors.Control;
            this.textBox_nota_explicativa.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_nota_explicativa.Enabled = false;
            this.textBox_nota_explicativa.Location = new System.Drawing.Point(12, 17);
            this.textBox_nota_explicativa.Multiline = true;
            this.textBox_nota_explicativa.Name = "textBox_nota_explicativa";
            this.textBox_nota_explicativa.ReadOnly = true;
            this.textBox_nota_explicativa.Size = new System.Drawing.Size(482, 181);
            this.textBox_nota_explicativa.TabIndex = 2;
            this.textBox_nota_explicativa.Text = resources.GetString("textBox_nota_explicativa.Text");
            // 
            // linkLabel_upgrade
            // 
            this.linkLabel_upgrade.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabel_upgrade.AutoSize = true;
            this.linkLabel_upgrade.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.linkLabel_upgrade.Location = new System.Drawing.Point(200, 381);
            this.linkLabel_upgrade.Name = "linkLabel_upgrade";
            this.linkLabel_upgrade.Size = new System.Drawing.Size(16, 13);
            this.linkLabel_upgrade.TabIndex = 3;
            this.linkLabel_upgrade.TabStop = true;
            this.linkLabel_upgrade.Text = "...";
            this.linkLabel_upgrade.Visible = false;
            // 
            // lbl_versao
            // 
            this.lbl_versao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_versao.AutoSize = true;
            this.lbl_versao.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lbl_versao.Location = new System.Drawing.Point(9, 381);
            this.lbl_versao.Name = "lbl_versao";
            this.lbl_versao.Size = new System.Drawing.Size(43, 13);
            this.lbl_versao.TabIndex = 4;
            this.lbl_versao.Text = "Versão:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.textBox_nota_explicativa);
            this.panel1.Location = new System.Drawing.Point(268, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(499, 201);
            this.panel1.TabIndex = 5;
            // 
            // FrmBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(784, 411);
            this.Controls.Add(this.lbl_versao);
            this.Controls.Add(this.linkLabel_upgrade);
            this.Controls.Add(this.button_validar);
            this.Controls.Add(this.button_get_dados);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(800, 450);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 450);
            this.Name = "FrmBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Aplicação local para obtenção do SGR e validação de ficheiros para importação pelo GCEmpreitadas";
            this.Activated += new System.EventHandler(this.FrmBase_Activated);
            this.Load += new System.EventHandler(this.FrmBase_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button button_get_dados;
        private System.Windows.Forms.Button button_validar;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.TextBox textBox_nota_explicativa;
        private System.Windows.Forms.LinkLabel linkLabel_upgrade;
        private System.Windows.Forms.Label lbl_versao;
        private System.Windows.Forms.Panel panel1;
    }
}
