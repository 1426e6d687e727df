/*
 * A plain data holder for one bill item, with settable properties only and no logic. Amounts use
 * decimal, so values are kept without binary rounding. Valor is stored on its own and is not
 * derived here from Quantidade and PrecoUnitario.
 */
using Microsoft.SqlServer.Server;

namespace DalreVan
{
    public class Rubrica
    {
        public string Codigo { get; set; }
        public string CodigoPai { get; set; }
        public string Descricao { get; set; }
        public string DescricaoSGR { get; set; }
        public string Unidade { get; set; }
        public string UnidadeSGR { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal Valor { get; set; }
        public string PrazoGarantia { get; set; }
        public string PrazoGarantiaSGR { get; set; }
        public string Tipo { get; set; }
        public int Nivel { get; set; }
        /// <summary>
        /// When false, the XML export writes only the code and description for this item. The unit,
        /// quantity, price and warranty are left out.
        /// </summary>
        public bool Quantificavel { get; set; }
        public bool OutrosTrabalhos9099 { get; set; }
        public string CodigoTesteSGR { get; set; }
        public bool ValidadoNoSGR { get; set; }
        public int Erro { get; set; }
        public int LinhaFile { get; set; }
        
        public bool TemFilhos { get; set; }

        ~Rubrica()
        {

        }
    }
}
