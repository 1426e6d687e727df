using System.Collections.Generic;
using System.Data;

namespace DalreVan
{
    /// <summary>
    /// The report's data set: one table, RUBRICA_REPORT, with a column for each Rubrica property.
    /// </summary>
    public class RUBRICAS_REPORT : DataSet
    {
        public RUBRICAS_REPORT()
        {
            DataTable table = new List<Rubrica>().ToDataTable();
            table.TableName = "RUBRICA_REPORT";
            Tables.Add(table);
        }
    }
}
