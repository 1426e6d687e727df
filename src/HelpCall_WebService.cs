using DalreVan.ServiceReference1;
using System;
using System.Data;
using System.IO;

namespace DalreVan
{
    /// <summary>
    /// Calls to the IP web service. Each download writes its table, with its schema, into STORE,
    /// where FrmBase, FrmValidaFile and Validar read it back with DataSet.ReadXml, and returns it.
    /// </summary>
    public class HelpCall_WebService
    {
        /// <summary>
        /// A client on the App.config endpoint.
        /// </summary>
        public LocalDataClient Instancia_servico()
        {
            return new LocalDataClient();
        }

        /// <summary>
        /// STORE\SGRVersoes.xml, the table DataTableSGRVersao.
        /// </summary>
        public static DataTable DloadTodasVersoesSGR()
        {
            return Descarrega(client => client.GetSGRVersoes(), "SGRVersoes.xml");
        }

        public static DataTable DloadUnidades()
        {
            return Descarrega(client => client.GetUnidades(), "Unidades.xml");
        }

        public static DataTable DloadPrazosGarantia()
        {
            return Descarrega(client => client.GetPrazosGarantia(), "PrazoGarantia.xml");
        }

        /// <summary>
        /// STORE\&lt;codversa&gt;_Rubricas.xml, that SGR version's catalogue.
        /// </summary>
        public static DataTable DloadRubricas(string codversa)
        {
            return Descarrega(client => client.GetRubricas(codversa), codversa + "_Rubricas.xml");
        }

        private static DataTable Descarrega(Func<LocalDataClient, DataTable> pedido, string name)
        {
            LocalDataClient client = new HelpCall_WebService().Instancia_servico();
            DataTable table = pedido(client);
            client.Close();

            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            ds.WriteXml(Path.Combine(Program.app_folder_store, name), XmlWriteMode.WriteSchema);
            return table;
        }
    }
}
