//------------------------------------------------------------------------------
// Client of the IP web service, in the form a service reference generates: the ILocalData
// contract and LocalDataClient, whose endpoint is BasicHttpBinding_ILocalData in App.config.
//------------------------------------------------------------------------------

namespace DalreVan.ServiceReference1
{
    using System.Data;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract(Name = "AppLocal", Namespace = "http://schemas.datacontract.org/2004/07/LocalData")]
    public partial class AppLocal : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Rows about the application; column 1 is the published version, column 3 the upgrade
        /// link's text.
        /// </summary>
        [DataMember]
        public DataTable AppLocalTable { get; set; }
    }

    [ServiceContract(ConfigurationName = "ServiceReference1.ILocalData")]
    public interface ILocalData
    {
        [OperationContract(Action = "http://tempuri.org/ILocalData/GetAppLocal", ReplyAction = "http://tempuri.org/ILocalData/GetAppLocalResponse")]
        AppLocal GetAppLocal(string key);

        /// <summary>Table DataTableSGRVersao: CODVERSA, NUMVERSA, OBSERVAC.</summary>
        [OperationContract(Action = "http://tempuri.org/ILocalData/GetSGRVersoes", ReplyAction = "http://tempuri.org/ILocalData/GetSGRVersoesResponse")]
        DataTable GetSGRVersoes();

        /// <summary>Units: SIMBOLO.</summary>
        [OperationContract(Action = "http://tempuri.org/ILocalData/GetUnidades", ReplyAction = "http://tempuri.org/ILocalData/GetUnidadesResponse")]
        DataTable GetUnidades();

        /// <summary>Warranty periods: TPPRZDES.</summary>
        [OperationContract(Action = "http://tempuri.org/ILocalData/GetPrazosGarantia", ReplyAction = "http://tempuri.org/ILocalData/GetPrazosGarantiaResponse")]
        DataTable GetPrazosGarantia();

        /// <summary>One SGR version's catalogue: RUBRICOD, RUBRIDES, MOVIMENT, NIVEL, SIMBOLO, TPPRZDES.</summary>
        [OperationContract(Action = "http://tempuri.org/ILocalData/GetRubricas", ReplyAction = "http://tempuri.org/ILocalData/GetRubricasResponse")]
        DataTable GetRubricas(string codversa);
    }

    public partial class LocalDataClient : ClientBase<ILocalData>, ILocalData
    {
        public LocalDataClient()
        {
        }

        /// <summary>
        /// Under Mono the HTTP stack resumes its work on the caller's SynchronizationContext. On a
        /// form's thread, blocked in the call, each connection stays taken until the form pumps
        /// messages again, and a third call waits for one; so every call runs on the thread pool.
        /// </summary>
        private static T ForaDoContexto<T>(System.Func<T> chamada)
        {
            return System.Threading.Tasks.Task.Run(chamada).GetAwaiter().GetResult();
        }

        public AppLocal GetAppLocal(string key)
        {
            return ForaDoContexto(() => base.Channel.GetAppLocal(key));
        }

        public DataTable GetSGRVersoes()
        {
            return ForaDoContexto(() => base.Channel.GetSGRVersoes());
        }

        public DataTable GetUnidades()
        {
            return ForaDoContexto(() => base.Channel.GetUnidades());
        }

        public DataTable GetPrazosGarantia()
        {
            return ForaDoContexto(() => base.Channel.GetPrazosGarantia());
        }

        public DataTable GetRubricas(string codversa)
        {
            return ForaDoContexto(() => base.Channel.GetRubricas(codversa));
        }
    }
}
