// Stand-in for Microsoft SQL Server: a small TDS 7.4 server, enough for Mono's SqlClient as
// DOCUMENT_LINK_BELVILIA uses it, running the statements on SQLite (one file per database name).
// Usage: SqlServer <port> <data folder> <user> <password> [<database> <T-SQL script run when it is new>]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

static class Program
{
    public static string DataDir, User, Password, ScriptDatabase, ScriptFile;

    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        DataDir = args[1]; User = args[2]; Password = args[3];
        if (args.Length > 5) { ScriptDatabase = args[4]; ScriptFile = args[5]; }
        Directory.CreateDirectory(DataDir);
        // Listens on the loopback address only, so unlike SQL Server it takes no connections from
        // other machines; each client gets its own thread and its own SQLite connection.
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

// Translates the T-SQL this program uses into SQLite's dialect.
static class TSql
{
    const RegexOptions I = RegexOptions.IgnoreCase;
    static readonly Regex[] From = {
        new Regex(@"\bdbo\.", I),
        new Regex(@"\(\s*MAX\s*\)", I),
        new Regex(@"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+NOT\s+NULL)?(\s+PRIMARY\s+KEY)?", I),
        new Regex(@"\bCONVERT\s*\(\s*(\w+(?:\s*\([\d\s,]*\))?)\s*,\s*([^()]*?)\s*\)", I),
        new Regex(@"\bUNION(\s+ALL)?\s*\(\s*(SELECT[^()]*?)\s*\)", I),
        new Regex(@"\bsys\.(tables|views)\b", I),
    };
    static readonly string[] To = { "", "", "INTEGER PRIMARY KEY AUTOINCREMENT", "CAST($2 AS $1)", "UNION$1 $2", "sys_$1" };
    static readonly Regex Cast = new Regex(@"\bCAST\s*\([^()]*?\bAS\s+(\w+)[^()]*\)\s+(?:AS\s+)?\[?(\w+)", I);

    public static string Translate(string sql, Dictionary<string, string> casts)
    {
        for (int i = 0; i < From.Length; i++) sql = From[i].Replace(sql, To[i]);
        foreach (Match m in Cast.Matches(sql)) casts[m.Groups[2].Value] = m.Groups[1].Value;
        return sql;
    }

    // SQL Server's type of a result column from its declared type (token byte of TYPE_INFO).
    public static byte TypeOf(string decl)
    {
        decl = decl.ToUpperInvariant();
        if (decl.Contains("BIT") || decl.Contains("BOOL")) return 0x68;
        if (decl.Contains("INT")) return 0x26;
        if (decl.Contains("FLOAT") || decl.Contains("REAL") || decl.Contains("DOUB")) return 0x6D;
        if (decl.Contains("DATE") || decl.Contains("TIME")) return 0x6F;
        if (decl.Contains("DEC") || decl.Contains("NUMERIC") || decl.Contains("MONEY")) return 0x6A;
        return 0xE7;
    }
}

class Session
{
    static readonly object CreateLock = new object();
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly DateTime Epoch = new DateTime(1900, 1, 1);
    const string SysRefresh = "CREATE TEMP TABLE IF NOT EXISTS sys_tables(object_id INT, name NVARCHAR(128));"
        + "CREATE TEMP TABLE IF NOT EXISTS sys_views(object_id INT, name NVARCHAR(128));DELETE FROM sys_tables;DELETE FROM sys_views;"
        + "INSERT INTO sys_tables SELECT rowid, name FROM main.sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%';"
        + "INSERT INTO sys_views SELECT rowid, name FROM main.sqlite_master WHERE type='view';";

    readonly TcpClient client;
    readonly NetworkStream stream;
    SqliteConnection db;
    MemoryStream output;
    BinaryWriter w;

    public Session(TcpClient client) { this.client = client; stream = client.GetStream(); }

    public void Run()
    {
        try
        {
            byte type;
            byte[] data;
            while (ReadMessage(out type, out data))
            {
                output = new MemoryStream();
                w = new BinaryWriter(output);
                // Only prelogin, login, SQL batch, RPC and attention packets are answered. Any
                // other type, such as a transaction manager request, is dropped with no reply,
                // where SQL Server would answer it.
                if (type == 0x12) Prelogin();
                else if (type == 0x10) { if (!Login(data)) { Send(); break; } }
                else if (type == 0x01) { int skip = BitConverter.ToInt32(data, 0); Execute(Encoding.Unicode.GetString(data, skip, data.Length - skip), new List<SqliteParameter>()); }
                else if (type == 0x03) Rpc(data);
                else if (type == 0x06) Done(0x20, 0);
                else continue;
                Send();
            }
        }
        catch (IOException) { }
        finally { db?.Dispose(); client.Close(); }
    }

    bool ReadMessage(out byte type, out byte[] data)
    {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        type = 0; data = null;
        while (true)
        {
            if (!ReadExact(header)) return false;
            type = header[0];
            byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadExact(body)) return false;
            message.Write(body, 0, body.Length);
            if ((header[1] & 0x01) != 0) { data = message.ToArray(); return true; }
        }
    }

    bool ReadExact(byte[] buffer)
    {
        for (int done = 0, n; done < buffer.Length; done += n)
            if ((n = stream.Read(buffer, done, buffer.Length - done)) == 0) return false;
        return true;
    }

    // Sends the tokens written so far as a tabular result (packet type 0x04), in packets of 4096 bytes.
    void Send()
    {
        byte[] payload = output.ToArray();
        int offset = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(4088, payload.Length - offset);
            bool last = offset + n >= payload.Length;
            byte[] header = { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 };
            stream.Write(header, 0, 8);
            stream.Write(payload, offset, n);
            offset += n;
        } while (offset < payload.Length);
    }

    void Prelogin()
    {
        // VERSION at 11 (6 bytes), ENCRYPTION at 17 (1 byte: not supported), terminator
        w.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 0x02 });
    }

    static string LoginString(byte[] d, int at)
    {
        return Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);
    }

    bool Login(byte[] d)
    {
        string user = LoginString(d, 40), database = LoginString(d, 68);
        byte[] pw = new byte[BitConverter.ToUInt16(d, 46) * 2];
        for (int i = 0; i < pw.Length; i++)
        {
            int b = d[BitConverter.ToUInt16(d, 44) + i] ^ 0xA5;
            pw[i] = (byte)(((b << 4) | (b >> 4)) & 0xFF);
        }
        if (user != Program.User || Encoding.Unicode.GetString(pw) != Program.Password)
        {
            Error(18456, 14, "Login failed for user '" + user + "'.");
            Done(0x02, 0);
            return false;
        }
        // A database that does not exist yet is created as a new SQLite file, unlike SQL Server,
        // which fails the login when the named database is missing. The setup script runs only for
        // the database named on the command line, and only when its file is first created.
        if (database == "") database = "master";
        string path = Path.Combine(Program.DataDir, database + ".db");
        lock (CreateLock)
        {
            bool isNew = !File.Exists(path);
            db = new SqliteConnection("Data Source=" + path);
            db.Open();
            if (isNew && string.Equals(database, Program.ScriptDatabase, StringComparison.OrdinalIgnoreCase))
                using (SqliteCommand cmd = new SqliteCommand(TSql.Translate(File.ReadAllText(Program.ScriptFile), new Dictionary<string, string>()), db))
                    cmd.ExecuteNonQuery();
        }
        EnvChange(1, Unicode(database, false), Unicode("master", false));
        EnvChange(7, Collation, new byte[0]);
        byte[] name = Unicode("SQL Server stand-in", false);
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + name.Length + 4));
        w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
        w.Write(name);
        w.Write(new byte[] { 16, 0, 0, 0 });
        Done(0, 0);
        return true;
    }

    // B_VARCHAR (or US_VARCHAR) of a text
    static byte[] Unicode(string text, bool wide)
    {
        byte[] bytes = Encoding.Unicode.GetBytes(text);
        byte[] prefix = wide ? BitConverter.GetBytes((ushort)text.Length) : new[] { (byte)text.Length };
        byte[] result = new byte[prefix.Length + bytes.Length];
        prefix.CopyTo(result, 0);
        bytes.CopyTo(result, prefix.Length);
        return result;
    }

    void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        bool varbyte = type == 7;
        w.Write((byte)0xE3);
        w.Write((ushort)(1 + newValue.Length + oldValue.Length + (varbyte ? 2 : 0)));
        w.Write(type);
        if (varbyte) w.Write((byte)newValue.Length);
        w.Write(newValue);
        if (varbyte) w.Write((byte)oldValue.Length);
        w.Write(oldValue);
    }

    void Done(ushort status, long count)
    {
        w.Write((byte)0xFD);
        w.Write(status);
        w.Write((ushort)0);
        w.Write(count);
    }

    void Error(int number, byte level, string message)
    {
        byte[] text = Unicode(message, true), server = Unicode("BELVILIA", false), proc = Unicode("", false);
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + text.Length + server.Length + proc.Length + 4));
        w.Write(number);
        w.Write((byte)1);
        w.Write(level);
        w.Write(text);
        w.Write(server);
        w.Write(proc);
        w.Write(1);
    }

    // sp_executesql: the statement, the declarations, then the values
    void Rpc(byte[] d)
    {
        int pos = BitConverter.ToInt32(d, 0);
        ushort nameLength = BitConverter.ToUInt16(d, pos);
        pos += nameLength == 0xFFFF ? 4 : 2 + nameLength * 2;
        pos += 2;
        List<SqliteParameter> values = new List<SqliteParameter>();
        while (pos < d.Length)
        {
            string name = Encoding.Unicode.GetString(d, pos + 1, d[pos] * 2);
            pos += 1 + d[pos] * 2 + 1;
            values.Add(new SqliteParameter(name, ReadValue(d, ref pos) ?? DBNull.Value));
        }
        string sql = (string)values[0].Value;
        Execute(sql, values.GetRange(2, values.Count - 2));
    }

    static object ReadValue(byte[] d, ref int pos)
    {
        byte type = d[pos++];
        if (type == 0xE7)
        {
            ushort max = BitConverter.ToUInt16(d, pos);
            pos += 7;
            if (max != 0xFFFF)
            {
                ushort length = BitConverter.ToUInt16(d, pos);
                pos += 2;
                if (length == 0xFFFF) return null;
                pos += length;
                return Encoding.Unicode.GetString(d, pos - length, length);
            }
            ulong total = BitConverter.ToUInt64(d, pos);
            pos += 8;
            if (total == ulong.MaxValue) return null;
            MemoryStream text = new MemoryStream();
            for (int chunk; (chunk = BitConverter.ToInt32(d, pos)) != 0; pos += chunk)
                text.Write(d, pos += 4, chunk);
            pos += 4;
            return Encoding.Unicode.GetString(text.ToArray());
        }
        int scale = 0;
        pos++;
        if (type == 0x6C || type == 0x6A) { scale = d[pos + 1]; pos += 2; }
        int n = d[pos++];
        pos += n;
        int at = pos - n;
        if (n == 0) return null;
        switch (type)
        {
            case 0x26: return n == 8 ? BitConverter.ToInt64(d, at) : n == 4 ? BitConverter.ToInt32(d, at) : n == 2 ? BitConverter.ToInt16(d, at) : d[at];
            case 0x68: return d[at] != 0;
            case 0x6D: return n == 8 ? BitConverter.ToDouble(d, at) : BitConverter.ToSingle(d, at);
            case 0x6F: return Epoch.AddDays(BitConverter.ToInt32(d, at)).AddMilliseconds(BitConverter.ToUInt32(d, at + 4) * 10 / 3.0);
            case 0x6C:
            case 0x6A:
                return new decimal(BitConverter.ToInt32(d, at + 1), BitConverter.ToInt32(d, at + 5), BitConverter.ToInt32(d, at + 9), d[at] == 0, (byte)scale);
        }
        throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
    }

    void Execute(string sql, List<SqliteParameter> parameters)
    {
        Dictionary<string, string> casts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        try
        {
            // Statements run on SQLite after the regex rewrites in TSql, so T-SQL outside those
            // patterns behaves as SQLite does or fails, unlike on SQL Server.
            sql = TSql.Translate(sql, casts);
            if (sql.Contains("sys_tables") || sql.Contains("sys_views"))
                using (SqliteCommand refresh = new SqliteCommand(SysRefresh, db)) refresh.ExecuteNonQuery();
            using (SqliteCommand cmd = new SqliteCommand(sql, db))
            {
                cmd.Parameters.AddRange(parameters);
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    do
                        if (reader.FieldCount > 0) ResultSet(reader, casts);
                    while (reader.NextResult());
                    Done(0x10, Math.Max(reader.RecordsAffected, 0));
                }
            }
        }
        catch (Exception ex)
        {
            // Every failure is reported as error 50000, severity 16, with SQLite's message, unlike
            // SQL Server, which sends the specific error number and state.
            Error(50000, 16, ex.Message);
            Done(0x02, 0);
        }
    }

    void ResultSet(SqliteDataReader reader, Dictionary<string, string> casts)
    {
        int count = reader.FieldCount;
        string[] decl = new string[count];
        for (int i = 0; i < count; i++)
        {
            try { decl[i] = reader.GetDataTypeName(i); } catch (InvalidOperationException) { decl[i] = ""; }
            string cast;
            if (casts.TryGetValue(reader.GetName(i), out cast)) decl[i] = cast;
        }
        List<object[]> rows = new List<object[]>();
        while (reader.Read())
        {
            object[] row = new object[count];
            reader.GetValues(row);
            rows.Add(row);
        }
        byte[] types = new byte[count];
        w.Write((byte)0x81);
        w.Write((ushort)count);
        for (int i = 0; i < count; i++)
        {
            types[i] = TSql.TypeOf(decl[i]);
            w.Write(0);
            w.Write((ushort)0x0009);
            w.Write(types[i]);
            // Whatever width or scale was declared, text columns are always described as
            // nvarchar(4000), decimals as decimal(38,4), integers as 4-byte int, and dates as
            // datetime, unlike SQL Server, which sends each column's declared type.
            if (types[i] == 0xE7) { w.Write((ushort)8000); w.Write(Collation); }
            else if (types[i] == 0x6A) w.Write(new byte[] { 17, 38, 4 });
            else w.Write((byte)(types[i] == 0x26 ? 4 : types[i] == 0x68 ? 1 : 8));
            w.Write(Unicode(reader.GetName(i), false));
        }
        foreach (object[] row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < count; i++) WriteValue(types[i], row[i]);
        }
        Done(0x11, rows.Count);
    }

    void WriteValue(byte type, object value)
    {
        CultureInfo inv = CultureInfo.InvariantCulture;
        if (value == null || value is DBNull) { if (type == 0xE7) w.Write((ushort)0xFFFF); else w.Write((byte)0); return; }
        switch (type)
        {
            case 0x26: w.Write((byte)4); w.Write(Convert.ToInt32(value, inv)); break;
            case 0x68: w.Write((byte)1); w.Write((byte)(Convert.ToDouble(value, inv) != 0 ? 1 : 0)); break;
            case 0x6D: w.Write((byte)8); w.Write(Convert.ToDouble(value, inv)); break;
            case 0x6F:
                DateTime date = Convert.ToDateTime(value, inv);
                w.Write((byte)8);
                w.Write((date.Date - Epoch).Days);
                w.Write((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
                break;
            case 0x6A:
                decimal number = Math.Round(Convert.ToDecimal(value, inv) * 10000m);
                byte[] magnitude = new byte[16];
                new BigInteger(Math.Abs(number)).ToByteArray().CopyTo(magnitude, 0);
                w.Write((byte)17);
                w.Write((byte)(number < 0 ? 0 : 1));
                w.Write(magnitude);
                break;
            default:
                byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, inv));
                w.Write((ushort)text.Length);
                w.Write(text);
                break;
        }
    }
}
