using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalreVan.Tests
{
    /// <summary>
    /// The program's folder as the current folder, as the start command runs it, with new empty
    /// c:\DalreVan folders, and the IP web service stand-in serving a copy of its data in Dados.
    /// </summary>
    public class Ambiente : IDisposable
    {
        public static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Dados = Path.Combine(Base, "dados");
        public const string SGR2023 = "6f1c2a10-0000-4000-8000-000000002023";
        public readonly List<string> Mensagens = new List<string>();
        private Process servidor;

        static Ambiente()
        {
            // explorer.exe and notepad.exe, as the start command puts them on the PATH.
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(Base, "..", "..", "..", "..", "stubs", "bin")) + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("DALREVAN_ABERTOS", Path.Combine(Base, "abertos.log"));
            // Validar reads its schema beside the running executable, which here is the test host.
            File.Copy(Path.Combine(Base, "rubricas-schema-input.xsd"), Path.Combine(Application.StartupPath, "rubricas-schema-input.xsd"), true);
        }

        public Ambiente()
        {
            Environment.CurrentDirectory = Base;
            Apaga();
            foreach (string pasta in new[] { Program.app_folder_store, Program.app_folder_input, Program.app_folder_output, Program.app_folder_log })
            {
                Directory.CreateDirectory(pasta);
            }
            SimpleLogger.SimpleLog.SetLogDir(Program.app_folder_log, true);

            Directory.CreateDirectory(Dados);
            foreach (string ficheiro in Directory.GetFiles(Path.Combine(Base, "data")))
            {
                File.Copy(ficheiro, Path.Combine(Dados, Path.GetFileName(ficheiro)));
            }
        }

        private static void Apaga()
        {
            foreach (string pasta in Directory.GetDirectories(Base, "c:*").Concat(new[] { Dados }).Where(Directory.Exists))
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>
        /// Starts the stand-in as the start command does, in a process of its own, on the address
        /// in App.config, and waits until it listens.
        /// </summary>
        public void LigaServidor()
        {
            servidor = Process.Start(new ProcessStartInfo("mono", "LocalDataServer.exe " + LocalDataServer.Program.DefaultAddress + " \"" + Dados + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Base
            });
            servidor.StandardOutput.ReadLine();
        }

        public void DesligaServidor()
        {
            if (servidor != null)
            {
                servidor.Kill();
                servidor.WaitForExit();
                servidor = null;
            }
        }

        /// <summary>
        /// "Obter SGR e atualizar definições (IP)" against the stand-in.
        /// </summary>
        public void ObtemDefinicoes()
        {
            LigaServidor();
            using (FrmDadosIP f = new FrmDadosIP())
            {
                f.Show();
            }
        }

        /// <summary>
        /// Runs the action while closing every message box it shows, and keeps their captions.
        /// </summary>
        public void FechaMensagens(Action acao)
        {
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        Mensagens.Add(form.Text);
                        form.Close();
                    }
                };
                timer.Start();
                acao();
            }
        }

        public static T Campo<T>(object objeto, string nome)
        {
            return (T)objeto.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objeto);
        }

        public static void Invoca(object objeto, string metodo)
        {
            objeto.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objeto, new object[] { objeto, EventArgs.Empty });
        }

        public void Dispose()
        {
            DesligaServidor();
            Apaga();
        }
    }
}
