// Stand-in for Janus.Windows.GridEX.Export: writes a GridEX's column captions and rows
// as an XML Spreadsheet 2003 that Excel and LibreOffice open.
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace Janus.Windows.GridEX.Export
{
    public class GridEXExporter : Component
    {
        public GridEXExporter(IContainer container) { container.Add(this); }
        public GridEX GridEX { get; set; }

        public void Export(Stream stream)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n"
                + "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n"
                + "<Worksheet ss:Name=\"Sheet1\"><Table>\n<Row>");
            foreach (DataGridViewColumn column in GridEX.Columns)
                sb.Append(Cell(column.HeaderText));
            sb.Append("</Row>\n");
            foreach (DataGridViewRow row in GridEX.Rows)
            {
                sb.Append("<Row>");
                foreach (DataGridViewCell cell in row.Cells)
                    sb.Append(Cell(cell.Value));
                sb.Append("</Row>\n");
            }
            sb.Append("</Table></Worksheet></Workbook>\n");
            byte[] bytes = new UTF8Encoding(false).GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string Cell(object value)
        {
            bool number = value is int || value is double || value is decimal;
            return "<Cell><Data ss:Type=\"" + (number ? "Number" : "String") + "\">"
                + SecurityElement.Escape(System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)) + "</Data></Cell>";
        }
    }
}
