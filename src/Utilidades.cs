using System;
using System.Net;

namespace DalreVan
{
    public static class Utilidades
    {
        /// <summary>
        /// True when the web service's host, at the App.config endpoint, answers over HTTP with
        /// any status; false when it can't be reached.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            Uri address = new HelpCall_WebService().Instancia_servico().Endpoint.Address.Uri;
            try
            {
                WebRequest request = WebRequest.Create(address);
                request.Timeout = 5000;
                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (WebException ex)
            {
                // An error status is an answer too; its response is closed to free the connection.
                using (WebResponse resposta = ex.Response)
                {
                    return resposta != null;
                }
            }
        }
    }
}
