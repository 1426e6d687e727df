using Microsoft.VisualBasic.FileIO;
using System.Data;
using System.Linq;

namespace DalreVan.io
{
    /// <summary>
    /// Reads a budget file in CSV form: one header line, then one row per line, fields separated by
    /// ';' and optionally quoted.
    /// </summary>
    public class FileImport
    {
        /// <summary>
        /// Fills dt's columns, in their order, from the file's data rows. res gets a warning that
        /// names the lines whose field count differs from the columns.
        /// </summary>
        public DataTable GetDataTabletFromCSVFile(DataTable dt, string csv_file_path, ref string res)
        {
            using (TextFieldParser parser = new TextFieldParser(csv_file_path))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(";");
                parser.HasFieldsEnclosedInQuotes = true;

                if (!parser.EndOfData)
                {
                    parser.ReadFields(); // header
                }

                // Line numbers as GoValida reports them: the first data row is line 2.
                int linha = 2;
                while (!parser.EndOfData)
                {
                    string[] campos = parser.ReadFields();
                    if (campos.Length != dt.Columns.Count)
                    {
                        res += "Linha " + linha + ": " + campos.Length + " campos, esperados " + dt.Columns.Count + ". ";
                    }
                    dt.Rows.Add(campos.Take(dt.Columns.Count).ToArray());
                    linha++;
                }
            }
            return dt;
        }
    }
}
