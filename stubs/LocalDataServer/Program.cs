// Stand-in for the IP web service, a server that can't be had here: it hosts DalreVan's own
// ILocalData contract over basicHttpBinding and answers from XML data files in a folder.
//   mono LocalDataServer.exe [address] [data folder]
// Defaults: http://localhost:8733/LocalData (the address in DalreVan's App.config) and the data
// folder beside this program.
using DalreVan.ServiceReference1;
using System;
using System.Data;
using System.IO;
using System.ServiceModel;
using System.Threading;

namespace LocalDataServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class LocalDataService : ILocalData
    {
        private readonly string folder;

        public LocalDataService(string folder)
        {
            this.folder = folder;
        }

        /// <summary>AppLocal.xml, the rows whose APPKEY is the key asked.</summary>
        public AppLocal GetAppLocal(string key)
        {
            return new AppLocal { AppLocalTable = Filtra(Le("AppLocal.xml"), "APPKEY", key) };
        }

        public DataTable GetSGRVersoes()
        {
            return Le("SGRVersoes.xml");
        }

        public DataTable GetUnidades()
        {
            return Le("Unidades.xml");
        }

        public DataTable GetPrazosGarantia()
        {
            return Le("PrazoGarantia.xml");
        }

        /// <summary>Rubricas.xml, the rows of the version asked.</summary>
        public DataTable GetRubricas(string codversa)
        {
            return Filtra(Le("Rubricas.xml"), "CODVERSA", codversa);
        }

        private DataTable Le(string name)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(Path.Combine(folder, name));
            DataTable table = ds.Tables[0];
            ds.Tables.Remove(table);
            return table;
        }

        private static DataTable Filtra(DataTable table, string column, string value)
        {
            DataTable result = table.Clone();
            foreach (DataRow row in table.Rows)
            {
                if (row.Field<string>(column) == value)
                {
                    result.ImportRow(row);
                }
            }
            return result;
        }
    }

    public static class Program
    {
        public const string DefaultAddress = "http://localhost:8733/LocalData";

        public static ServiceHost Start(string address, string folder)
        {
            ServiceHost host = new ServiceHost(new LocalDataService(folder), new Uri(address));
            host.AddServiceEndpoint(typeof(ILocalData), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, "");
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : DefaultAddress;
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            Start(address, folder);
            Console.WriteLine("LocalDataServer: " + address + " <- " + folder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
