// Stand-in for Microsoft's ReportViewer control (Microsoft.Reporting.WinForms), a report renderer
// that no package registry serves: only the members that DalreVan uses. LocalReport.Render("PDF")
// reads the embedded RDLC definition, checks the parameters and data sources against it, and lays
// out its text boxes and table rows as lines of text in a PDF written by PDFsharp.
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : Control
    {
        public LocalReport LocalReport { get; } = new LocalReport();
        public ServerReport ServerReport { get; } = new ServerReport();
        public int ZoomPercent { get; set; } = 100;

        /// <summary>
        /// The stand-in shows nothing on screen; the report is only rendered to a file.
        /// </summary>
        public void RefreshReport()
        {
        }
    }

    public class ServerReport
    {
        public string BearerToken { get; set; }
    }

    public class Warning
    {
        public string Message { get; set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values.Add(value);
        }

        public string Name { get; set; }
        public List<string> Values { get; } = new List<string>();
    }

    public class LocalReport
    {
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

        /// <summary>
        /// Name of the report definition among the loaded assemblies' manifest resources.
        /// </summary>
        public string ReportEmbeddedResource { get; set; }

        public List<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                // In this stub, only the first value of each parameter is kept, unlike the
                // library, which keeps every value of a multi-value parameter.
                this.parameters[parameter.Name] = parameter.Values.FirstOrDefault();
            }
        }

        /// <summary>
        /// In this stub, only "PDF" is accepted and deviceInfo is ignored, unlike the library's
        /// LocalReport, which also renders Excel, Word and image formats and reads page settings
        /// from deviceInfo.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            if (format != "PDF")
            {
                throw new NotSupportedException("Formato não suportado: " + format);
            }
            XDocument definition = LoadDefinition();
            XNamespace rdl = definition.Root.Name.Namespace;

            var declared = definition.Descendants(rdl + "ReportParameter").Select(p => (string)p.Attribute("Name")).ToList();
            foreach (string name in parameters.Keys.Where(n => !declared.Contains(n)))
            {
                throw new ArgumentException("O parâmetro '" + name + "' não está declarado no relatório.");
            }
            foreach (XElement dataSet in definition.Descendants(rdl + "DataSet"))
            {
                string name = (string)dataSet.Attribute("Name");
                if (!DataSources.Any(d => d.Name == name))
                {
                    throw new InvalidOperationException("Não foi fornecida uma fonte de dados para o conjunto de dados '" + name + "'.");
                }
            }

            List<string> lines = new List<string>();
            XElement header = definition.Descendants(rdl + "PageHeader").FirstOrDefault();
            XElement body = definition.Descendants(rdl + "Body").First();
            foreach (XElement section in new[] { header, body }.Where(s => s != null))
            {
                // Text boxes placed at the same Top share a line; a table adds a line per row.
                string lastTop = null;
                foreach (XElement item in section.Descendants().Where(e => (e.Name == rdl + "Textbox" || e.Name == rdl + "Tablix")
                    && !e.Ancestors(rdl + "Tablix").Any()))
                {
                    if (item.Name == rdl + "Tablix")
                    {
                        lines.AddRange(RenderTablix(item, rdl));
                        lastTop = null;
                        continue;
                    }
                    string top = (string)item.Element(rdl + "Top");
                    string text = Evaluate(TextOf(item, rdl), null);
                    if (top != null && top == lastTop)
                    {
                        lines[lines.Count - 1] += "  " + text;
                    }
                    else
                    {
                        lines.Add(text);
                    }
                    lastTop = top;
                }
                lines.Add("");
            }

            mimeType = "application/pdf";
            encoding = null;
            fileNameExtension = "pdf";
            streams = new string[0];
            warnings = new Warning[0];
            return WritePdf(lines);
        }

        private XDocument LoadDefinition()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                if (assembly.GetManifestResourceNames().Contains(ReportEmbeddedResource))
                {
                    using (Stream stream = assembly.GetManifestResourceStream(ReportEmbeddedResource))
                    {
                        return XDocument.Load(stream);
                    }
                }
            }
            throw new FileNotFoundException("Definição de relatório não encontrada: " + ReportEmbeddedResource);
        }

        private IEnumerable<string> RenderTablix(XElement tablix, XNamespace rdl)
        {
            DataTable table = (DataTable)DataSources.First(d => d.Name == (string)tablix.Element(rdl + "DataSetName")).Value;
            foreach (XElement row in tablix.Descendants(rdl + "TablixRow"))
            {
                List<string> cells = row.Descendants(rdl + "Textbox").Select(t => TextOf(t, rdl)).ToList();
                if (cells.Any(c => c.Contains("Fields!")))
                {
                    foreach (DataRow data in table.Rows)
                    {
                        yield return string.Join(" | ", cells.Select(c => Evaluate(c, data)));
                    }
                }
                else
                {
                    yield return string.Join(" | ", cells.Select(c => Evaluate(c, null)));
                }
            }
        }

        private static string TextOf(XElement textbox, XNamespace rdl)
        {
            return string.Concat(textbox.Descendants(rdl + "Value").Select(v => v.Value));
        }

        /// <summary>
        /// A literal, or an expression that joins with &amp; quoted strings, Parameters!Name.Value
        /// and Fields!Name.Value.
        /// </summary>
        private string Evaluate(string value, DataRow row)
        {
            if (!value.StartsWith("="))
            {
                return value;
            }
            return string.Concat(value.Substring(1).Split('&').Select(term => term.Trim()).Select(term =>
            {
                if (term.StartsWith("\"") && term.EndsWith("\""))
                {
                    return term.Substring(1, term.Length - 2);
                }
                if (term.StartsWith("Parameters!") && term.EndsWith(".Value"))
                {
                    string name = term.Substring(11, term.Length - 17);
                    return parameters.ContainsKey(name) ? parameters[name] : "";
                }
                if (term.StartsWith("Fields!") && term.EndsWith(".Value") && row != null)
                {
                    return Convert.ToString(row[term.Substring(7, term.Length - 13)], CultureInfo.CurrentCulture);
                }
                // In this stub, any other expression, such as a function call or arithmetic,
                // throws, unlike the library, which evaluates full Visual Basic expressions in
                // report definitions.
                throw new NotSupportedException("Expressão não suportada: " + value);
            }));
        }

        private static byte[] WritePdf(List<string> lines)
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new DejaVuFontResolver();
            }
            PdfDocument document = new PdfDocument();
            XFont font = new XFont("DejaVu Sans", 8);
            const double margin = 40, lineHeight = 12;
            PdfPage page = null;
            XGraphics graphics = null;
            double y = 0;
            foreach (string line in lines)
            {
                if (page == null || y + lineHeight > page.Height.Point - margin)
                {
                    graphics?.Dispose();
                    page = document.AddPage();
                    graphics = XGraphics.FromPdfPage(page);
                    y = margin;
                }
                graphics.DrawString(line, font, XBrushes.Black, new XPoint(margin, y + 8));
                y += lineHeight;
            }
            graphics?.Dispose();
            using (MemoryStream stream = new MemoryStream())
            {
                document.Save(stream);
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// PDFsharp finds no fonts by itself outside Windows: every face is DejaVu Sans, from Debian's
    /// fonts-dejavu-core.
    /// </summary>
    internal class DejaVuFontResolver : IFontResolver
    {
        public const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            return new FontResolverInfo("DejaVuSans");
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(FontFile);
        }
    }
}
