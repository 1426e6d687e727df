/*
 * Feeds budget files to the validation form the way a user would. It checks the report, the result
 * label, the export button and the files left behind. Valido is a correct LPU budget against SGR
 * 2023; tests use it as is, converted to XML, with one field changed or under another file type.
 * Valida is also called from the export tests. Each test gets a fresh Ambiente with stored
 * definitions and the server switched off, and the form is shown before any control is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DalreVan.Tests
{
    public class ValidacaoTests : IDisposable
    {
        /// <summary>
        /// Six semicolon-separated columns; chapter rows leave the last four empty.
        /// </summary>
        public const string Cabecalho = "CodeRubrica;Designacao;Unidade;Quantidade;PrecoUnitario;PrazoGarantia\n";

        /// <summary>
        /// A valid budget against the 2023 SGR: chapters, quantifiable leaves, an "i" item under
        /// B-01.01.i and an "outros trabalhos" item under B-01.90.
        /// </summary>
        public const string Valido = Cabecalho +
            "A-01;Estaleiro;;;;\n" +
            "A-01.01;Montagem e desmontagem do estaleiro;vg;1;2500,00;Sem garantia\n" +
            "B-01;Movimento de terras;;;;\n" +
            "B-01.01;Escavação;;;;\n" +
            "B-01.01.01;Escavação em terreno brando;m3;120,5;8,75;5 anos\n" +
            "B-01.01.05;\"Escavação em rocha; com explosivos\";m3;30;25,40;5 anos\n" +
            "B-01.02;Aterro compactado;m3;80;6,10;5 anos\n" +
            "B-01.90;Outros trabalhos de movimento de terras;;;;\n" +
            "B-01.90.01;Remoção de entulho;m3;15;12,00;2 anos\n";

        private readonly Ambiente ambiente = new Ambiente();
        private readonly FrmValidaFile frm;

        public ValidacaoTests()
        {
            // Definitions are stored first and the server is then switched off, so validation
            // reads only the local store.
            ambiente.ObtemDefinicoes();
            ambiente.DesligaServidor();
            frm = new FrmValidaFile();
            frm.Show();
        }

        public void Dispose()
        {
            frm.Dispose();
            ambiente.Dispose();
        }

        /// <summary>
        /// Chooses file, type and SGR 2023 as a user would, then clicks "Validar Ficheiro".
        /// </summary>
        public static string Valida(FrmValidaFile frm, string nome, string conteudo, TipoFicheiro tipo)
        {
            // GetFullPath makes the label hold an absolute path inside the input folder.
            // Encoding.UTF8 writes the file with a byte order mark.
            string ficheiro = Path.Combine(Path.GetFullPath(Program.app_folder_input), nome);
            File.WriteAllText(ficheiro, conteudo, Encoding.UTF8);
            Ambiente.Campo<Label>(frm, "lbl_ficheiro_a_validar").Text = ficheiro;
            Ambiente.Campo<ComboBox>(frm, "comboBox_Tipo").SelectedValue = tipo;
            // Every call validates against SGR 2023, whatever the file or type.
            Ambiente.Campo<ComboBox>(frm, "comboBox_SGR").SelectedValue = Ambiente.SGR2023;
            Ambiente.Invoca(frm, "button_valida_file_Click");
            // Returns the report the form wrote to its log box, so callers can search it.
            return Ambiente.Campo<TextBox>(frm, "text_LOG").Text;
        }

        private bool PodeExportar()
        {
            return Ambiente.Campo<Button>(frm, "button_exporta_file_valido").Enabled;
        }

        [Fact]
        public void FicheiroValido()
        {
            string relatorio = Valida(frm, "valido.csv", Valido, TipoFicheiro.LPU);

            Assert.Contains("Nº de erros encontrados : 0", relatorio);
            Assert.Contains("Validação efetuada .....: Lista de Preços Unitários (LPU)", relatorio);
            Assert.Equal("Ficheiro é válido", Ambiente.Campo<Label>(frm, "lbl_Resultado").Text);
            Assert.True(PodeExportar());
            // The nine data rows of Valido give nine rubrics, chapter rows included.
            Assert.Equal(9, Ambiente.Campo<List<Rubrica>>(frm, "objList").Count);
            // A successful validation leaves these two XML files in the log folder.
            Assert.True(File.Exists(Path.Combine(Program.app_folder_log, "obj_validacao_em_curso.xml")));
            Assert.True(File.Exists(Path.Combine(Program.app_folder_log, "obj_erros.xml")));
        }

        [Fact]
        public void FicheiroXmlValido()
        {
            StringBuilder xml = new StringBuilder("<?xml version='1.0' encoding='utf-8' standalone='yes'?><Table>");
            // Turns each CSV line of Valido into a Registo element. The header and the empty
            // string after the final newline are skipped by the check below.
            foreach (string linha in Valido.Split('\n'))
            {
                // Quotes are removed before splitting, so the quoted designation that contains a
                // semicolon splits into seven fields instead of six.
                string[] campos = linha.Replace("\"", "").Split(';');
                if (campos.Length < 6 || campos[0] == "CodeRubrica")
                {
                    continue;
                }
                // For a seven-field row the second and third fields are joined back, giving
                // "Escavação em rocha; com explosivos".
                xml.Append("<Registo><CodeRubrica>" + campos[0] + "</CodeRubrica><Designacao>" + campos[1] + (campos.Length > 6 ? ";" + campos[2] : "") + "</Designacao>");
                if (campos[2] != "")
                {
                    // Unit, quantity, price and warranty are always the last four fields. For six
                    // fields i is 2; for the seven-field row i is 3, giving m3, 30, 25,40 and 5
                    // anos. Chapter rows have an empty third field and keep code and designation
                    // only.
                    int i = campos.Length - 4;
                    xml.Append("<Unidade>" + campos[i] + "</Unidade><Quantidade>" + campos[i + 1] + "</Quantidade><PrecoUnitario>" + campos[i + 2] + "</PrecoUnitario><PrazoGarantia>" + campos[i + 3] + "</PrazoGarantia>");
                }
                xml.Append("</Registo>");
            }
            string relatorio = Valida(frm, "valido.xml", xml.Append("</Table>").ToString(), TipoFicheiro.LPU);

            Assert.Contains("Nº de erros encontrados : 0", relatorio);
            Assert.True(PodeExportar());
        }

        [Fact]
        public void FicheiroComErros_CadaErroNaSuaLinha()
        {
            string relatorio = Valida(frm, "erros.csv", Cabecalho +
                "A-01;Estaleiro\n" +
                "A-01.01;Montagem e desmontagem do estaleiro;m2;1;2500,00;Sem garantia\n" +
                "A-01.07;Rubrica desconhecida;vg;1;10,00;Sem garantia\n" +
                "B-01;Movimento de terras;;;;\n" +
                "B-01.01.01;Escavação em terreno brando;m3;120,5;8,75;5 anos\n" +
                "B-01.02;Aterro compactado;m3;80,1234;6,10;5 anos\n" +
                "B-01.02;Aterro compactado;m3;5;6,10;5 anos\n" +
                "B-01.90;Outros trabalhos de movimento de terras;;;;\n" +
                "B-01.90.01;Remoção de entulho;m3;15;doze;2 anos\n", TipoFicheiro.LPU);

            // A file-level warning, not counted among the six errors.
            Assert.Contains("AVISO: linha     0 Rubrica: Ficheiro", relatorio);
            Assert.Matches("linha     3 Rubrica: A-01.01 +Unidade: 'm2' diferente do especificado no SGR: 'vg'", relatorio);
            Assert.Matches("linha     4 Rubrica: A-01.07 +Rubrica não está enquadrada no SGR", relatorio);
            Assert.Matches("linha     6 Rubrica: B-01.01.01 +Rubrica pai não está definida", relatorio);
            Assert.Matches("linha     7 Rubrica: B-01.02 +Quantidade inválida - mais do que três casas decimais", relatorio);
            Assert.Matches("Rubrica: B-01.02 +Código de rubrica repetido", relatorio);
            Assert.Matches("linha    10 Rubrica: B-01.90.01 +Preço unitário inválido", relatorio);
            // There are six errors: the wrong unit, the unknown rubric, the missing parent, the
            // quantity with four decimals, the repeated code and the price "doze".
            Assert.Contains("Nº de erros encontrados : 6", relatorio);
            Assert.Equal("Ficheiro inválido", Ambiente.Campo<Label>(frm, "lbl_Resultado").Text);
            Assert.False(PodeExportar());
        }

        [Fact]
        public void OutrosTrabalhosSemPrazoDeGarantia_Erro()
        {
            // Only the warranty of B-01.90.01, the item under "outros trabalhos", is blanked, and
            // that alone gives one error.
            string relatorio = Valida(frm, "outros.csv", Valido.Replace("12,00;2 anos", "12,00;"), TipoFicheiro.LPU);

            Assert.Matches("ERRO : linha    10 Rubrica: B-01.90.01 +Prazo de Garantia: '' não especificado", relatorio);
            Assert.Contains("Nº de erros encontrados : 1", relatorio);
            Assert.False(PodeExportar());
        }

        [Fact]
        public void MapaDeQuantidadesComPreco_Recusado()
        {
            string relatorio = Valida(frm, "mqt.csv", Valido, TipoFicheiro.MQT);

            Assert.Matches("linha     3 Rubrica: A-01.01 +Tipo de ficheiro selecionado \\(MQT\\) não deve incluir preço unitário", relatorio);
            // Valido has five priced rows (A-01.01, B-01.01.01, B-01.01.05, B-01.02 and
            // B-01.90.01), and each gives one error under MQT.
            Assert.Contains("Nº de erros encontrados : 5", relatorio);
            Assert.False(PodeExportar());
        }

        [Fact]
        public void SemTipo_InformacaoIncompleta()
        {
            string ficheiro = Path.Combine(Path.GetFullPath(Program.app_folder_input), "valido.csv");
            File.WriteAllText(ficheiro, Valido);
            Ambiente.Campo<Label>(frm, "lbl_ficheiro_a_validar").Text = ficheiro;
            // comboBox_Tipo is left unset, so the click is refused before any validation and the
            // log stays empty.
            Ambiente.Campo<ComboBox>(frm, "comboBox_SGR").SelectedValue = Ambiente.SGR2023;

            ambiente.FechaMensagens(() => Ambiente.Invoca(frm, "button_valida_file_Click"));

            Assert.Equal(new[] { "Informação incompleta" }, ambiente.Mensagens);
            Assert.Equal("", Ambiente.Campo<TextBox>(frm, "text_LOG").Text);
        }

        [Fact]
        public void SemConfiguracao_InformacaoIncompleta()
        {
            // Neither combo box is set in this test, and showing the form after this deletion
            // already produces a message with empty text.
            File.Delete(Path.Combine(Program.app_folder_store, "SGRVersoes.xml"));
            string ficheiro = Path.Combine(Path.GetFullPath(Program.app_folder_input), "valido.csv");
            File.WriteAllText(ficheiro, Valido);
            using (FrmValidaFile semConfiguracao = new FrmValidaFile())
            {
                ambiente.FechaMensagens(() => semConfiguracao.Show());
                Ambiente.Campo<Label>(semConfiguracao, "lbl_ficheiro_a_validar").Text = ficheiro;

                ambiente.FechaMensagens(() => Ambiente.Invoca(semConfiguracao, "button_valida_file_Click"));
            }

            // Mensagens keeps the messages from both calls in order: the empty one from showing
            // the form, then the refusal.
            Assert.Equal(new[] { "", "Informação incompleta" }, ambiente.Mensagens);
        }

        [Fact]
        public void GuardaResultados()
        {
            string relatorio = Valida(frm, "valido.csv", Valido, TipoFicheiro.LPU);

            // The copy button writes the current report, unchanged, to relatorio_erros.txt in the
            // output folder.
            Ambiente.Invoca(frm, "button_copiar_Click");

            Assert.Equal(relatorio, File.ReadAllText(Path.Combine(Program.app_folder_output, "relatorio_erros.txt")));
        }
    }
}
