using System.ComponentModel;

namespace DalreVan
{
    /// <summary>
    /// Kind of budget file. The combo box and the validation report print each Description.
    /// </summary>
    public enum TipoFicheiro
    {
        [Description("Selecione ...")]
        Selecione,
        [Description("Mapa de Quantidades de Trabalho (MQT)")]
        MQT,
        [Description("Lista de Preços Unitários (LPU)")]
        LPU,
        [Description("Estimativa de Custos Unitários (ECU)")]
        ECU
    }
}
