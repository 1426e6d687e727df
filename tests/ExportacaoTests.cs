/*
 * Drives the export form end to end. The constructor loads stored definitions, switches the server
 * off and validates the shared valid LPU budget. It then hands the resulting rubric list to the
 * export form, with a contest reference and designation already typed. Each test clicks export and
 * checks either the XML and PDF written or that only a warning appears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace DalreVan.Tests
{
    public class ExportacaoTests : IDisposable
    {
        private readonly Ambiente ambiente = new Ambiente();
        private readonly FrmValidaFile validacao;
        private readonly FrmExporta frm = new FrmExporta();

        /// <summary>
        /// A valid LPU file, validated, then "Exporta Documentos Válidos" as FrmValidaFile opens it.
        /// </summary>
        public ExportacaoTests()
        {
            // Definitions are stored before the server is switched off, so validation and export
            // work from the local store alone.
            ambiente.ObtemDefinicoes();
            ambiente.DesligaServidor();
            validacao = new FrmValidaFile();
            validacao.Show();
            ValidacaoTests.Valida(validacao, "valido.csv", ValidacaoTests.Valido, TipoFicheiro.LPU);

            frm.SetTipoFicheiro(TipoFicheiro.LPU);
            // objList is filled by the validation above, so this call has to come after it; for
            // the valid budget it holds nine rubrics.
            frm.SetListaRubricas(Ambiente.Campo<List<Rubrica>>(validacao, "objList"));
            frm.Show();
            // The reference "ab/12" comes back as AB12 in the output file names matched below.
            Ambiente.Campo<TextBox>(frm, "text_concurso_ref").Text = "ab/12";
            Ambiente.Campo<TextBox>(frm, "text_concurso_designa").Text = "Reabilitação da escola";
        }

        public void Dispose()
        {
            frm.Dispose();
            validacao.Dispose();
            ambiente.Dispose();
        }

        [Fact]
        public void ExportaXmlEPdf()
        {
            Ambiente.Campo<TextBox>(frm, "text_concorrente").Text = "Construções Exemplo, Lda.";

            ambiente.FechaMensagens(() => Ambiente.Invoca(frm, "button1_Click"));

            Assert.Equal(new[] { "Exportação concluida" }, ambiente.Mensagens);
            string xml = Directory.GetFiles(Program.app_folder_output, "LPUAB12_*.xml").Single();
            // The part of the name after the prefix must equal the lowercase hex MD5 of the XML
            // bytes.
            string md5 = Path.GetFileNameWithoutExtension(xml).Substring("LPUAB12_".Length);
            using (MD5 hash = MD5.Create())
            {
                Assert.Equal(BitConverter.ToString(hash.ComputeHash(File.ReadAllBytes(xml))).Replace("-", "").ToLowerInvariant(), md5);
            }
            List<XElement> registos = XDocument.Parse(File.ReadAllText(xml)).Root.Elements("Registo").ToList();
            Assert.Equal(9, registos.Count);
            XElement escavacao = registos.Single(r => r.Element("CodeRubrica").Value == "B-01.01.01");
            // The CSV decimal "120,5" is written with a point, as "120.5".
            Assert.Equal("120.5", escavacao.Element("Quantidade").Value);
            Assert.Equal("8.75", escavacao.Element("PrecoUnitario").Value);
            // Chapter rows such as B-01 have an empty unit in the CSV and get no Unidade element.
            Assert.Null(registos.Single(r => r.Element("CodeRubrica").Value == "B-01").Element("Unidade"));

            byte[] pdf = File.ReadAllBytes(Path.Combine(Program.app_folder_output, "LPUAB12_" + md5 + ".pdf"));
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
        }

        [Fact]
        public void CampoVazio_NaoExporta()
        {
            // The concorrente box is left empty here, so the click ends in a warning and the
            // output folder stays empty.
            ambiente.FechaMensagens(() => Ambiente.Invoca(frm, "button1_Click"));

            Assert.Equal(new[] { "Aviso" }, ambiente.Mensagens);
            Assert.Empty(Directory.GetFiles(Program.app_folder_output));
        }
    }
}
