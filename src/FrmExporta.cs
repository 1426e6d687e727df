/*
 * Exports a list of Rubrica items to an XML file and a PDF report in the output folder, then shows
 * the user the names of the files it wrote. Callers hand over the list with SetListaRubricas and
 * the file type with SetTipoFicheiro before the user presses Exportar. The type sets a hidden
 * prefix and the field captions, and both later feed the file names and the report parameters.
 * Each edit of the reference fills a hidden, filename-safe uppercase copy that becomes part of the
 * name. On export the folder is emptied, the XML is written and renamed with its MD5, and the
 * local report is rendered to a PDF with the same suffix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Reporting.WinForms;

namespace DalreVan
{
    public partial class FrmExporta : Form
    {

        /// <summary>
        /// Read once for the class. The TextChanged handler removes any of these characters from
        /// the reference, so "cp/12" becomes "CP12".
        /// </summary>
        static readonly char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

        /// <summary>
        /// Starts empty, so an export with no list set writes a Table element with no Registo
        /// children and a report with no rows.
        /// </summary>
        List<Rubrica> objList = new List<Rubrica>();

        
        public FrmExporta()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the caller's list reference and does not copy it, so the caller's later changes to
        /// that list reach the next export.
        /// </summary>
        public void SetListaRubricas(List<Rubrica> objListCopia)
        {
            objList = objListCopia;
           
        }

        /// <summary>
        /// The visible type text comes from the DescriptionAttribute on the enum member. The switch
        /// then sets the prefix and the three captions, and those captions are later passed to the
        /// report as parameters. An unlisted value keeps whatever prefix and captions were already
        /// there.
        /// </summary>
        public void SetTipoFicheiro(TipoFicheiro tipoFicheiro)
        {
            Type type = typeof(TipoFicheiro);
            // Looks up the enum field by its name so that its attributes can be read.
            System.Reflection.MemberInfo[] memInfo = type.GetMember(tipoFicheiro.ToString());
            object[] attributes = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

            text_tipo_ficheiro_designa.Text = ((DescriptionAttribute)attributes[0]).Description;


            switch (tipoFicheiro)
            {
                case TipoFicheiro.MQT:
                    text_tipo_ficheiro_sigla.Text = "MQT";
                    lbl_num_concurso.Text = "Código";
                    lbl_desg_concurso.Text = "Designação";
                    lbl_concorrente.Text = "Projetista";
                    break;
                // LPU sets the designer's default captions again, so a form first set to MQT or
                // ECU shows the right captions when it is switched to LPU.
                case TipoFicheiro.LPU:
                    text_tipo_ficheiro_sigla.Text = "LPU";
                    lbl_num_concurso.Text = "Número Concurso";
                    lbl_desg_concurso.Text = "Designação Concurso";
                    lbl_concorrente.Text = "Concorrente";
                    break;
                case TipoFicheiro.ECU:
                    text_tipo_ficheiro_sigla.Text = "ECU";
                    lbl_num_concurso.Text = "Código";
                    lbl_desg_concurso.Text = "Designação";
                    lbl_concorrente.Text = "Projetista";
                    break;
                default:
                    break;
            }
        }
        private void FrmExporta_Load(object sender, EventArgs e)
        {
            reportViewer1.RefreshReport();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // All three fields must be non-blank after trimming. A reference made only of invalid
            // file name characters still passes, leaves the safe copy empty, and the file name is
            // then only the prefix plus the checksum.
            if (text_concurso_ref.Text.Trim() == "" || text_concurso_designa.Text.Trim() == "" || text_concorrente.Text.Trim() == "")
            {
                MessageBox.Show("Todos os campos são obrigatórios", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }



            Cursor.Current = Cursors.WaitCursor;

            // Lets the wait cursor be shown before the long work blocks the UI thread.
            Application.DoEvents();

            // Same path as Program.app_folder_output, which Main creates at start-up.
            string folder = "c:\\DalreVan\\OUTPUT";

            try
            {
                //apagar todos os ficheiros da pasta OUTPUT
                System.IO.DirectoryInfo di = new DirectoryInfo(folder);

                // Every file in the folder is deleted, so only this export's files remain. On a
                // failure the error is logged and the export goes on, and files that were not yet
                // deleted stay.
                foreach (System.IO.FileInfo file in di.EnumerateFiles("*.*"))
                {
                    file.Delete();
                }
            }
            catch (Exception ex)
            {
                SimpleLogger.SimpleLog.Error(ex.Message, true);
            }


            string filename = text_concurso_safe.Text;

            string tipo_ficheiro_sigla = text_tipo_ficheiro_sigla.Text;



            // For example, prefix "LPU" and safe reference "CP12" give "LPUCP12".
            string filename_noextension = tipo_ficheiro_sigla + filename;

            XmlTextWriter myXmlTextWriter = null;
            try
            {
                #region write
                myXmlTextWriter = new XmlTextWriter(Path.Combine(folder, filename_noextension + ".xml"), System.Text.Encoding.UTF8);

                myXmlTextWriter.Formatting = Formatting.None;

                // The declaration is written by hand as a processing instruction, so that it
                // carries standalone='yes'.
                string attrib = "version='1.0' encoding='utf-8' standalone='yes'";

                myXmlTextWriter.WriteProcessingInstruction("xml", attrib);

                myXmlTextWriter.WriteStartElement("Table");

                

                // Each item becomes a Registo element. Items that are not quantifiable, such as
                // header rows, get only a code and a description.
                foreach (Rubrica item in objList)
                {
                    myXmlTextWriter.WriteStartElement("Registo");

                    myXmlTextWriter.WriteElementString("CodeRubrica", item.Codigo);
                    myXmlTextWriter.WriteElementString("Designacao", item.Descricao);
                    
                    if (item.Quantificavel)
                    {

                        myXmlTextWriter.WriteElementString("Unidade", item.Unidade);

                        // Rounds to three places, with midpoints going to even, so 12.34567
                        // becomes 12.346 and 2.0005 becomes 2.000. XmlConvert formats the value
                        // with the invariant culture, whatever the machine's locale.
                        decimal d = Math.Round(item.Quantidade, 3);
                        string dStr = XmlConvert.ToString(d);

                        myXmlTextWriter.WriteElementString("Quantidade", dStr);

                        myXmlTextWriter.WriteStartElement("PrecoUnitario");
                        // The unit price is written at full precision, unlike the quantity.
                        myXmlTextWriter.WriteValue(item.PrecoUnitario);
                        myXmlTextWriter.WriteEndElement();

                        myXmlTextWriter.WriteElementString("PrazoGarantia", item.PrazoGarantia);
                    }
                    myXmlTextWriter.WriteEndElement();
                }

                // The writer must be flushed and closed before hashing and renaming. Otherwise the
                // checksum would cover an incomplete file and the move would hit a file that is
                // still open.
                myXmlTextWriter.Flush();

                myXmlTextWriter.Close();

                string md5Val = io.FileChecksum.CalculateMD5(Path.Combine(folder, filename_noextension + ".xml"));


                // The checksum becomes part of the name, for example "LPUCP12_<md5>.xml". The PDF
                // and the rp_validado parameter reuse the same stem.
                File.Move(Path.Combine(folder, filename_noextension + ".xml"), Path.Combine(folder, filename_noextension + "_" + md5Val + ".xml"));

                #endregion

                Application.DoEvents();

                //gerar pdf
                string ficheiro_pdf = "";
                try
                {
                    // The whole list, header rows included, becomes the report's data.
                    DataTable rubricasTable = objList.ToDataTable<Rubrica>();


                    // Clearing first keeps a repeat export from adding a second data source.
                    this.reportViewer1.LocalReport.DataSources.Clear();

                    // The name "DataSet1" must match the dataset name in the embedded
                    // ListaRubricas.rdlc.
                    ReportDataSource datasource1 = new ReportDataSource("DataSet1", rubricasTable);

                    this.reportViewer1.LocalReport.DataSources.Add(datasource1);

                    //Parametros
                    string p_tipo = text_tipo_ficheiro_designa.Text;
                    // The captions go to the report as well, so the PDF uses the same wording that
                    // SetTipoFicheiro chose.
                    string p_num = lbl_num_concurso.Text;
                    string p_concurso = text_concurso_ref.Text;
                    string p_des = lbl_desg_concurso.Text;
                    string p_desg_concurso = text_concurso_designa.Text;
                    string p_concorrente = lbl_concorrente.Text;
                    string p_desg_concorrente = text_concorrente.Text;

                    string p_val_issued = filename_noextension + "_" + md5Val;

                    // No total is calculated here, so the report always shows "N/A" for the sum.
                    string p_sum_valor = "N/A";



                    // These nine names must match the parameters declared in the report
                    // definition.
                    ReportParameter[] r_param = new ReportParameter[9];
                    r_param[0] = new ReportParameter("rp_lbl_tipo", p_tipo);
                    r_param[1] = new ReportParameter("rp_lbl_num_concurso", p_num);
                    r_param[2] = new ReportParameter("rp_txt_num_concurso", p_concurso);
                    r_param[3] = new ReportParameter("rp_lbl_desg_concurso", p_des);
                    r_param[4] = new ReportParameter("rp_txt_desg_concurso", p_desg_concurso);
                    r_param[5] = new ReportParameter("rp_lbl_concorrente", p_concorrente);
                    r_param[6] = new ReportParameter("rp_txt_concorrente", p_desg_concorrente);
                    r_param[7] = new ReportParameter("rp_validado", p_val_issued);
                    r_param[8] = new ReportParameter("rp_txt_sum_valor", p_sum_valor);
                    

                    reportViewer1.LocalReport.SetParameters(r_param);

                    Warning[] warnings;
                    string[] streamIds;
                    string mimeType, encoding, extension;

                    byte[] bytes = reportViewer1.LocalReport.Render(
                        "PDF", null, out mimeType, out encoding, out extension,
                       out streamIds, out warnings);

                    // A PDF failure is caught on its own: the renamed XML stays, and the message
                    // below lists the PDF only once it is written.
                    using (var fs = new FileStream(Path.Combine(folder, filename_noextension + "_" + md5Val + ".pdf"), FileMode.Create))
                    {
                        fs.Write(bytes, 0, bytes.Length);
                    }
                    // The trailing newline keeps the summary message in lines. The value stays
                    // empty when the PDF fails, so the message then lists only the XML.
                    ficheiro_pdf = filename_noextension + "_" + md5Val + ".pdf" + Environment.NewLine;

                    reportViewer1.RefreshReport();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    SimpleLogger.SimpleLog.Error(ex.Message, true);
                }

                Application.DoEvents();

                MessageBox.Show("Exportados os documentos: " + Environment.NewLine +
                    filename_noextension + "_" + md5Val + ".xml" + Environment.NewLine +
                    ficheiro_pdf +
                    "Para a pasta " + folder + Environment.NewLine +
                    "Deve efetuar a sua salvaguarda para uma pasta adequada. Tenha em atenção que não é permitida a sua edição posterior.", "Exportação concluida", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Process.Start("explorer.exe", folder);

                Application.DoEvents();

                // Blocks the UI thread for one second before the normal cursor is restored.
                Thread.Sleep(1000);

                Cursor.Current = Cursors.Default;

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                // Reached on any failure from writing through renaming and beyond. Closing the
                // writer here frees the XML file when writing stopped partway.
                if (myXmlTextWriter != null) myXmlTextWriter.Close();
                SimpleLogger.SimpleLog.Error(ex.Message, true);
                MessageBox.Show(ex.Message);
            }
        }

        private void text_concurso_ref_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke. For example, "cp/12-a" becomes "CP12-A".
            text_concurso_safe.Text = new string(text_concurso_ref.Text.Where(ch => !invalidFileNameChars.Contains(ch)).ToArray()).ToUpper();
        }
    }
}
