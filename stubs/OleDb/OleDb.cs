// Stand-in for the Jet OLE DB provider with Excel 8.0 (System.Data.OleDb is not implemented under Mono):
// compiled into the program's assembly, it reads the workbook with ExcelDataReader. Only what the form calls:
// the sheets as tables "Name$", and "SELECT * FROM [Name$]" with the first row as the header.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public class OleDbConnection
    {
        public string ConnectionString { get; set; }

        private string DataSource
        {
            get { return (string)new DbConnectionStringBuilder { ConnectionString = ConnectionString }["Data Source"]; }
        }

        public void Open()
        {
            if (!File.Exists(DataSource)) throw new FileNotFoundException("Không tìm thấy file Excel", DataSource);
        }

        /// <summary>
        /// Does nothing here, unlike OleDbConnection.Close, which ends the provider's session; each
        /// read reopens the workbook itself.
        /// </summary>
        public void Close()
        {
        }

        // Each sheet by name, with its rows of cell values.
        internal Dictionary<string, List<object[]>> ReadSheets()
        {
            Dictionary<string, List<object[]>> sheets = new Dictionary<string, List<object[]>>(StringComparer.OrdinalIgnoreCase);
            using (FileStream stream = new FileStream(DataSource, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = reader.GetValue(i);
                        rows.Add(row);
                    }
                    sheets[reader.Name] = rows;
                } while (reader.NextResult());
            return sheets;
        }

        /// <summary>
        /// schema and restrictions are ignored, and the table holds only TABLE_NAME and TABLE_TYPE,
        /// unlike the real call, which honours both and returns more columns.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable dt = new DataTable("Tables");
            dt.Columns.Add("TABLE_NAME", typeof(string));
            dt.Columns.Add("TABLE_TYPE", typeof(string));
            foreach (string name in ReadSheets().Keys) dt.Rows.Add(name + "$", "TABLE");
            return dt;
        }
    }

    public class OleDbCommand
    {
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            command = selectCommand;
        }

        // The first row names the columns; a column takes the type of its first value, other values are null.
        public int Fill(DataTable dt)
        {
            // Only the sheet named after FROM is used and the rest of the statement is ignored,
            // unlike the real provider, which runs the whole query.
            Match m = Regex.Match(command.CommandText, @"FROM\s+\[(.+)\$\]", RegexOptions.IgnoreCase);
            List<object[]> rows;
            if (!m.Success || !command.Connection.ReadSheets().TryGetValue(m.Groups[1].Value, out rows))
                throw new InvalidOperationException("Không tìm thấy bảng: " + command.CommandText);
            if (rows.Count == 0) return 0;
            for (int i = 0; i < rows[0].Length; i++)
            {
                Type type = typeof(string);
                for (int r = 1; r < rows.Count; r++)
                    if (rows[r][i] != null) { type = rows[r][i].GetType(); break; }
                dt.Columns.Add(Convert.ToString(rows[0][i] ?? "F" + (i + 1)), type);
            }
            for (int r = 1; r < rows.Count; r++)
            {
                DataRow dr = dt.NewRow();
                for (int i = 0; i < dt.Columns.Count; i++)
                    dr[i] = rows[r][i] != null && rows[r][i].GetType() == dt.Columns[i].DataType ? rows[r][i] : DBNull.Value;
                dt.Rows.Add(dr);
            }
            return rows.Count - 1;
        }
    }
}
