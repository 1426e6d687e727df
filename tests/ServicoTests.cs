/*
 * Checks how the application obtains and judges its SGR definitions. The first two tests open the
 * data form with and without the test server and read back what it stored. The rest start the main
 * form under different setups: a fresh store, an aged file, an extra SGR version, a newer
 * application version or no connection. Each checks the messages shown and which buttons are
 * enabled. Messages are caught through Ambiente.FechaMensagens and compared in order.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DalreVan.Tests
{
    public class ServicoTests : IDisposable
    {
        private readonly Ambiente ambiente = new Ambiente();

        public void Dispose()
        {
            ambiente.Dispose();
        }

        /// <summary>
        /// Reads one stored XML file into a DataSet and returns its first table. The bytes are read
        /// whole first, so no handle on the file stays open after the call.
        /// </summary>
        private static DataTable Le(string ficheiro)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(new MemoryStream(File.ReadAllBytes(Path.Combine(Program.app_folder_store, ficheiro))));
            return ds.Tables[0];
        }

        [Fact]
        public void ObterSGR_GravaAsDefinicoesNoSTORE()
        {
            ambiente.LigaServidor();
            using (FrmDadosIP f = new FrmDadosIP())
            {
                f.Show();
                // With the server on, showing the form is enough for the cache to count as
                // current.
                Assert.True(f.CacheActual);
            }

            Assert.Equal(2, Le("SGRVersoes.xml").Rows.Count);
            Assert.Equal("m3", Le("Unidades.xml").Rows[4].Field<string>("SIMBOLO"));
            Assert.Equal(4, Le("PrazoGarantia.xml").Rows.Count);
            // Rubrics are stored in one file per SGR version, named by a key followed by
            // _Rubricas; the two files hold ten and eight rows.
            DataTable rubricas = Le("6f1c2a10-0000-4000-8000-000000002024_Rubricas.xml");
            Assert.Equal(10, rubricas.Rows.Count);
            Assert.Equal("Betão C25/30 em fundações", rubricas.Rows[9].Field<string>("RUBRIDES"));
            Assert.Equal(8, Le("6f1c2a10-0000-4000-8000-000000002023_Rubricas.xml").Rows.Count);
        }

        [Fact]
        public void ObterSGR_SemServidor_NaoFicaActual()
        {
            // LigaServidor is not called here, so the form reaches no server and writes no version
            // file.
            using (FrmDadosIP f = new FrmDadosIP())
            {
                ambiente.FechaMensagens(() => f.Show());
                Assert.False(f.CacheActual);
            }
            Assert.Equal(new[] { "Sem acesso ao Sistema IP" }, ambiente.Mensagens);
            Assert.False(File.Exists(Path.Combine(Program.app_folder_store, "SGRVersoes.xml")));
        }

        /// <summary>
        /// Shows the main form while Ambiente closes any message boxes, so each startup test can
        /// inspect Mensagens afterwards; the caller disposes the form.
        /// </summary>
        private FrmBase Arranca()
        {
            FrmBase frm = new FrmBase();
            ambiente.FechaMensagens(() => frm.Show());
            return frm;
        }

        [Fact]
        public void Arranque_ComDefinicoesActuais_PermiteValidar()
        {
            ambiente.ObtemDefinicoes();
            using (FrmBase frm = Arranca())
            {
                Assert.Empty(ambiente.Mensagens);
                Assert.True(Ambiente.Campo<Button>(frm, "button_validar").Enabled);
            }
        }

        [Fact]
        public void Arranque_SemDefinicoes_PedeAtualizacao()
        {
            ambiente.LigaServidor();
            using (FrmBase frm = Arranca())
            {
                Assert.Equal(new[] { "Aviso" }, ambiente.Mensagens);
                Assert.False(Ambiente.Campo<Button>(frm, "button_validar").Enabled);
                Assert.True(Ambiente.Campo<Button>(frm, "button_get_dados").Enabled);
            }
        }

        [Fact]
        public void Arranque_ComFicheiroAntigo_PedeAtualizacao()
        {
            ambiente.ObtemDefinicoes();
            // Back-dating this one stored file by 31 days is enough for startup to ask for an
            // update, even though the other files are fresh.
            File.SetLastWriteTime(Path.Combine(Program.app_folder_store, "PrazoGarantia.xml"), DateTime.Now.AddDays(-31));
            using (FrmBase frm = Arranca())
            {
                Assert.Equal(new[] { "Aviso" }, ambiente.Mensagens);
                Assert.False(Ambiente.Campo<Button>(frm, "button_validar").Enabled);
            }
        }

        [Fact]
        public void Arranque_ComNovaVersaoDoSGR_PedeAtualizacao()
        {
            ambiente.ObtemDefinicoes();
            string versoes = Path.Combine(Ambiente.Dados, "SGRVersoes.xml");
            // A third version row is added to the data under Ambiente.Dados after ObtemDefinicoes.
            // Startup then rewrites the stored list with three rows and logs the new version.
            File.WriteAllText(versoes, File.ReadAllText(versoes).Replace("</SGRVersoes>",
                "<DataTableSGRVersao><CODVERSA>nova</CODVERSA><NUMVERSA>2025.1</NUMVERSA><OBSERVAC>SGR de 2025</OBSERVAC></DataTableSGRVersao></SGRVersoes>"));
            using (FrmBase frm = Arranca())
            {
                Assert.Equal(new[] { "Aviso" }, ambiente.Mensagens);
                Assert.False(Ambiente.Campo<Button>(frm, "button_validar").Enabled);
                Assert.Equal(3, Le("SGRVersoes.xml").Rows.Count);
            }
            Assert.Contains("Existe uma nova versão do SGR", File.ReadAllText(Directory.GetFiles(Program.app_folder_log, "*.log")[0]));
        }

        [Fact]
        public void Arranque_ComNovaVersaoDaAplicacao_MostraLigacao()
        {
            string app = Path.Combine(Ambiente.Dados, "AppLocal.xml");
            // The version is edited before ObtemDefinicoes runs. Startup still reports 1.0 as
            // current, shows the upgrade link and does not let the application go active.
            File.WriteAllText(app, File.ReadAllText(app).Replace("<VERSAO>1.0</VERSAO>", "<VERSAO>1.1</VERSAO>"));
            ambiente.ObtemDefinicoes();
            using (FrmBase frm = Arranca())
            {
                Assert.Equal(new[] { "Versão atual: 1.0" }, ambiente.Mensagens);
                LinkLabel ligacao = Ambiente.Campo<LinkLabel>(frm, "linkLabel_upgrade");
                Assert.True(ligacao.Visible);
                Assert.Equal("Descarregar a nova versão da aplicação", ligacao.Text);
                Assert.False(frm.AppCanGoActive);
            }
        }

        [Fact]
        public void Arranque_SemLigacao_DesativaTudo()
        {
            // Neither LigaServidor nor ObtemDefinicoes is called, so startup finds no connection
            // and disables both validating and fetching data.
            using (FrmBase frm = Arranca())
            {
                Assert.Equal(new[] { "Conetividade à Internet não detectada" }, ambiente.Mensagens);
                Assert.False(Ambiente.Campo<Button>(frm, "button_validar").Enabled);
                Assert.False(Ambiente.Campo<Button>(frm, "button_get_dados").Enabled);
            }
        }
    }
}
