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
    /// A fresh working folder as the program's current folder, holding the c:\DalreVan folders that
    /// Program.Main makes, with the IP web service stand-in serving the data in Dados.
    /// </summary>
    public class Ambiente : IDisposable
    {
        public static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        public readonly string Pasta = Path.Combine(Path.GetTempPath(), "dalrevan-" + Guid.NewGuid().ToString("N"));
        public readonly string Dados;
        public readonly List<string> Mensagens = new List<string>();
        private Process servidor;

        public Ambiente()
        {
            Directory.CreateDirectory(Pasta);
            Environment.CurrentDirectory = Pasta;
            foreach (string pasta in new[] { Program.app_folder_store, Program.app_folder_input, Program.app_folder_output, Program.app_folder_log })
            {
                Directory.CreateDirectory(pasta);
            }
            SimpleLogger.SimpleLog.SetLogDir(Program.app_folder_log, true);

            // The stand-in's sample data, copied so that a test may change it.
            Dados = Path.Combine(Pasta, "dados");
            Directory.CreateDirectory(Dados);
            foreach (string ficheiro in Directory.GetFiles(Path.Combine(Base, "data")))
            {
                File.Copy(ficheiro, Path.Combine(Dados, Path.GetFileName(ficheiro)));
            }
            // explorer.exe and notepad.exe, as the start command puts them on the PATH.
            Environment.SetEnvironmentVariable("DALREVAN_ABERTOS", Path.Combine(Pasta, "abertos.log"));
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(Base, "..", "..", "..", "..", "stubs", "bin")) + ":" + Environment.GetEnvironmentVariable("PATH"));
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
        /// Runs the action while closing every message box it shows, and keeps their captions.
        /// </summary>
        public void FechaMensagens(Action acao)
        {
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            Mensagens.Add(form.Text);
                            form.Close();
                        }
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
            Environment.CurrentDirectory = Base;
            Directory.Delete(Pasta, true);
        }
    }
}
